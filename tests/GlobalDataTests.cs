/*
 * Exercises the GlobalData helpers through the shared static CData settings: phone-number dial
 * modification, feature and access codes, key mappings, English date text and two thread-handoff
 * queues. xUnit builds a new instance for each test, so the constructor restores one known
 * PBX-mode configuration before every test. Tests then change CData fields in place and check the
 * results of the CGlobalDialModifier singleton. Key-mapping tests build DataTables with KeyTable
 * and load them into CData.KeyMappingData. The queue tests run a second thread and compare the
 * received order with the order sent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using ClientEngine.DataStructure;
using GlobalData;
using GlobalData.DataAccess;
using GlobalData.DataStructure;
using Xunit;

namespace Tests
{
    public class GlobalDataTests
    {
        /// <summary>
        /// The singleton reads CData on each call, so the values the constructor and the tests
        /// write are the ones it uses.
        /// </summary>
        private readonly CGlobalDialModifier m_Dial = CGlobalDialModifier.GetInstance();

        // PBX mode, CO from 7 digits, "(0)" removed, no other prefix, outside line "9", other PBX access "7"
        public GlobalDataTests()
        {
            // Every dial test starts in PBX mode. A test switches to ServerMode itself, and from
            // then on the LstServerDialModification settings apply.
            CData.CurrentCALoginMode = CData.CACurrentLoginMode.PBXMode;
            CData.iOwnServerAscId = 1;
            CData.iDMMinLength = 7;
            CData.strRemoveZero = true;
            CData.strDMOther = "";
            // The rows are tried in table order: "+4420" removed with nothing added, "+44"
            // replaced by "0", and "+" replaced by "00".
            CData.dtblDialModification = DialTable("+4420", "", "+44", "0", "+", "00");
            // Null server settings together with a null server list mean no network login, until a
            // test sets them.
            CData.LstServerDialModification = null;
            CData.g_lstOtherCAServersInfoList = null;
            // Feature 2 supplies the outside-line digit "9" that prefixes CO numbers. Feature 4
            // supplies the "7" placed before another PBX's access code.
            CData.lstFeatureList = new List<CDataStructGetListMember.FeatureList>
            {
                new CDataStructGetListMember.FeatureList { featureNo = 2, featureDigits = "9" },
                new CDataStructGetListMember.FeatureList { featureNo = 4, featureDigits = "7" }
            };
            CData.KeyMappingData = new clsKeyMappingData();
        }

        #region Helpers
        // the ten rows the PBX dial modification table holds: number, number to remove, number added
        private static DataTable DialTable(params string[] pairs)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("No", typeof(int));
            dt.Columns.Add("NumberToRemove");
            dt.Columns.Add("AddedNumber");
            for (int i = 0; i < 10; i++)
            {
                dt.Rows.Add(i + 1, 2 * i < pairs.Length ? pairs[2 * i] : "", 2 * i < pairs.Length ? pairs[2 * i + 1] : "");
            }

            return dt;
        }

        /// <summary>
        /// Passing null for other clears blotherAddedNumber, so no prefix is added when no row
        /// matches.
        /// </summary>
        private static CDataStrucServerInfor.ServerDialMod ServerDialMod(int minimumDigits, bool remove0, string other, params CDataStrucServerInfor.DialModTable[] rows)
        {
            return new CDataStrucServerInfor.ServerDialMod
            {
                minimumDigits = minimumDigits,
                remove0 = remove0,
                blotherAddedNumber = other != null,
                otherAddedNumber = other,
                dialModTable = rows.ToList()
            };
        }

        private static CDataStrucServerInfor.DialModTable Row(string remove, string added)
        {
            // Each flag follows the null check. Row("+44", null) therefore removes "+44" but has
            // no added number.
            return new CDataStrucServerInfor.DialModTable { blnumberToRemove = remove != null, numberToRemove = remove, bladdedNumber = added != null, addedNumber = added };
        }

        private static CDataStrucServerInfor.OtherCAServersInfo Server(int ascId, bool up, string ip, int port, string featureNo)
        {
            return new CDataStrucServerInfor.OtherCAServersInfo
            {
                AscId = ascId,
                Status = up ? CDataStrucServerInfor.NetworkStatus.UP : default(CDataStrucServerInfor.NetworkStatus),
                CAServerIPAddress = ip,
                CAServerPortNo = port,
                bCAServerFeatureNo = featureNo != null,
                CAServerFeatureNo = featureNo
            };
        }

        // own server 1, server 2 up with access code "52" on another address
        private static void NetworkOfTwo(bool secondUp)
        {
            // Both servers use port 33333, so they differ only by address. GetPBXAccessCode
            // depends on that difference in AccessCodeOnlyForAnotherServerAddress.
            CData.g_lstOtherCAServersInfoList = new List<CDataStrucServerInfor.OtherCAServersInfo>
            {
                Server(1, true, "127.0.0.1", 33333, "51"),
                Server(2, secondUp, "127.0.0.2", 33333, "52")
            };
        }

        /// <summary>
        /// Folds the ref flag into the returned text, so a single Assert.Equal checks both the
        /// digits and whether the number was treated as non-CO.
        /// </summary>
        private string Modify(string number, string accessCode = "", bool addNetworkPrefix = true, int pbxId = 1)
        {
            bool bIsNonCO = false;
            string result = m_Dial.ModifyPhoneNumber(number, accessCode, addNetworkPrefix, pbxId, ref bIsNonCO);
            return result + (bIsNonCO ? " non-CO" : "");
        }

        /// <summary>
        /// Each row's ID counts up from 1, and its key ID is "id-" plus the assigned key. For
        /// example, ("Answer", "F2") gives key ID "id-F2".
        /// </summary>
        private static DataTable KeyTable(params string[] nameAndKey)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(clsKeyMapping.COL.ID, typeof(int));
            dt.Columns.Add(clsKeyMapping.COL.KEYNAME);
            dt.Columns.Add(clsKeyMapping.COL.ASSIGNEDKEY);
            dt.Columns.Add(clsKeyMapping.COL.KEYID);
            for (int i = 0; i < nameAndKey.Length; i += 2)
            {
                // Reads names and keys two at a time, so an odd-length argument list would index
                // past the end.
                dt.Rows.Add(dt.Rows.Count + 1, nameAndKey[i], nameAndKey[i + 1], "id-" + nameAndKey[i + 1]);
            }

            return dt;
        }

        private static clsKeyMappings Mappings(params string[] nameAndKey)
        {
            // The false argument loads the table as the first mapping set. This is the set that
            // GetKeyMappingV1 changes in ChangesAreTrackedUntilReset.
            clsKeyMappings infos = new clsKeyMappings();
            infos.PopulateData(false, KeyTable(nameAndKey));
            return infos;
        }
        #endregion

        #region Jobs
        [Fact]
        public void ModifyPhoneNumberInPbxAndServerMode()
        {
            // "(0)" is removed, giving "+442079460018". The "+4420" row strips that prefix and
            // adds nothing, leaving 8 digits, which meets the minimum of 7. The number is CO, so
            // "9" goes in front.
            Assert.Equal("979460018", Modify("+44 (0)20 7946 0018"));
            // "+33123456789" fails "+4420" and "+44" and matches "+". That row gives
            // "0033123456789", and the outside-line "9" is then added.
            Assert.Equal("90033123456789", Modify("+33 1 23 45 67 89"));
            // Only 4 digits remain after the hyphen is dropped, fewer than 7, so the number stays
            // as dialled and is flagged non-CO.
            Assert.Equal("2001 non-CO", Modify("20-01"));

            CData.CurrentCALoginMode = CData.CACurrentLoginMode.ServerMode;
            CData.LstServerDialModification = ServerDialMod(5, false, "0", Row("+44", "0"), Row("+", "00"));

            // Here remove0 is false, so the bracketed zero stays: "+4402079460018". "+44" becomes
            // "0", giving "002079460018", and then "9" is added.
            Assert.Equal("9002079460018", Modify("+44 (0)20 7946 0018"));
            // Five digits meet the server minimum of 5. No row matches, so the other prefix "0" is
            // added, giving "079460", and then "9".
            Assert.Equal("9079460", Modify("7946 0"));
            Assert.Equal("2001 non-CO", Modify("2001"));
        }

        [Fact]
        public void FilterTrunkGroupAndFeatureNumbers()
        {
            // Brackets, spaces, hyphens, "+" and "x" are dropped, "W" comes out as "P", and "#"
            // and "*" are kept.
            Assert.Equal("0207946P12#*", m_Dial.FilterPhoneNumber("+(020) 7946-W12#*x"));
            Assert.Equal("9", m_Dial.GetPrefixNumber("123"));
            Assert.Equal("7", m_Dial.GetFeatureNum(4));
            // A feature number missing from lstFeatureList yields an empty string, not null.
            Assert.Equal("", m_Dial.GetFeatureNum(3));
            // Without a feature 3 entry, the trunk group is left out and only the outside-line "9"
            // goes before the number.
            Assert.Equal("9123", m_Dial.GridMemorizetrunkGoupNo("05", "123"));
            // An empty trunk group gives null rather than a prefixed number.
            Assert.Null(m_Dial.GridMemorizetrunkGoupNo("", "123"));

            CData.lstFeatureList.Add(new CDataStructGetListMember.FeatureList { featureNo = 3, featureDigits = "8" });
            // Once feature 3 exists, its digits "8" are followed by the group "05" and then the
            // number: "805123".
            Assert.Equal("805123", m_Dial.GridMemorizetrunkGoupNo("05", "123"));

            CData.lstFeatureList = null;
            // A null feature list yields an empty prefix instead of failing.
            Assert.Equal("", m_Dial.GetPrefixNumber("123"));
        }

        [Fact]
        public void NetworkLoginAndAccessCodeOfAnotherServer()
        {
            // The server list is null after the constructor, so there is no network login and no
            // access code for server 2.
            Assert.False(m_Dial.IsNetworkLogin());
            Assert.Equal("", m_Dial.GetPBXAccessCode(2));

            NetworkOfTwo(true);
            Assert.True(m_Dial.IsNetworkLogin());
            Assert.Equal("52", m_Dial.GetPBXAccessCode(2));
        }

        [Fact]
        public void KeyMappingsLookUpOrderAndChanges()
        {
            // Version-one rows hold Hold, Answer and Move to Dial Box. Start Chat sits only in the
            // version-two table, and lookups still find it.
            CData.KeyMappingData.PopulateTable(KeyTable("Hold", "Ctrl+H", "Answer", "F2", "Move to Dial Box", "F1"), KeyTable("Start Chat", "Ctrl+T"));

            clsKeyMapping info = new clsKeyMapping();
            Assert.True(CData.KeyMappingData.GetKeyMappingByKeyName("Start Chat", info));
            Assert.Equal("Ctrl+T", info.AssignKey);
            Assert.True(CData.KeyMappingData.GetKeyMappingByKeyID("id-F2", info));
            Assert.Equal("Answer", info.KeyName);
            // The names come back in the library's key order, not in the order the rows were
            // loaded.
            Assert.Equal(new[] { "Move to Dial Box", "Answer", "Hold", "Start Chat" }, CData.KeyMappingData.GetKeyMappings().Select(k => k.KeyName));

            clsKeyMappings changed = Mappings("Hold", "Ctrl+H", "Start Chat", "Ctrl+S");
            // Returns true because Start Chat's key differs from the loaded one. Hold is
            // unchanged, and the update still counts as a change.
            Assert.True(CData.KeyMappingData.UpdateKeyMapping(changed));
            Assert.True(CData.KeyMappingData.GetKeyMappingByKeyName("Start Chat", info));
            Assert.Equal("Ctrl+S", info.AssignKey);
            Assert.True(info.IsChanged);
            Assert.True(CData.KeyMappingData.GetKeyMappings().IsAssignKeyExist(new clsKeyMapping { AssignKey = "Ctrl+S" }, false));

            CData.KeyMappingData.ResetKeyMapping();
            // After a reset, neither version reports pending changes.
            Assert.False(CData.KeyMappingData.GetKeyMappingV2().IsChanged());
        }

        [Fact]
        public void DateTimeInEnglishWhateverTheCulture()
        {
            // The thread culture is saved and restored in finally so that the French culture does
            // not leak into other tests on the same thread.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
                // Under fr-FR the month still comes out as an English three-letter abbreviation,
                // with a comma before the year and a 24-hour time.
                Assert.Equal("05 Mar,2024 14:07:09", DateTimeFormatConvertor.ConvertDateTimeToString(new DateTime(2024, 3, 5, 14, 7, 9)));
                Assert.Equal("31 Dec,1999 00:00:00", DateTimeFormatConvertor.ConvertDateTimeToString(new DateTime(1999, 12, 31)));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void WaitFreeQueueHandsItemsToAnotherThreadAndEmptiesOnDisconnect()
        {
            WaitFreeQueue<int> queue = new WaitFreeQueue<int>();
            List<int> received = new List<int>();
            // The consumer calls Pop before anything is pushed, so Pop must wait for items rather
            // than return early.
            Thread consumer = new Thread(() =>
            {
                for (int i = 0; i < 2000; i++)
                {
                    received.Add(queue.Pop());
                }
            });
            consumer.Start();
            for (int i = 0; i < 2000; i++)
            {
                queue.Push(i);
            }

            // Join with a ten-second limit makes a stuck Pop fail the test instead of hanging it.
            Assert.True(consumer.Join(10000));
            Assert.Equal(Enumerable.Range(0, 2000), received);

            queue.Push(1);
            queue.Push(2);
            // LANDisconnected throws away items 1 and 2. Only the item pushed afterwards, 3, is
            // popped.
            queue.LANDisconnected();
            queue.Push(3);
            Assert.Equal(3, queue.Pop());
        }
        #endregion

        #region Dial modification rules
        [Fact]
        public void MinimumLengthDecidesCO()
        {
            // Seven digits meet the PBX minimum, so the number gets the "9" prefix.
            Assert.Equal("91234567", Modify("1234567"));
            Assert.Equal("123456 non-CO", Modify("123-456"));
            // The bIsCOLine field follows the last number modified, here the non-CO one.
            Assert.False(CData.bIsCOLine);

            CData.CurrentCALoginMode = CData.CACurrentLoginMode.ServerMode;
            // Server settings are still null, so the seven-digit threshold keeps deciding: 6
            // digits is non-CO and 7 is CO.
            Assert.Equal("123456 non-CO", Modify("123456"));
            Assert.Equal("91234567", Modify("1234567"));

            CData.LstServerDialModification = ServerDialMod(5, true, null);
            // With server settings of minimum 5 and no rows, five digits are CO and get only the
            // "9".
            Assert.Equal("912345", Modify("12345"));
            Assert.True(CData.bIsCOLine);
            Assert.Equal("1234 non-CO", Modify("1234"));
        }

        [Fact]
        public void LeadingZeroInBracketsRemovedOrKept()
        {
            CData.strRemoveZero = false;
            // With zero removal off, "+4402079460018" skips "+4420" and matches "+44", which gives
            // "0" plus "02079460018".
            Assert.Equal("9002079460018", Modify("+44 (0)20 7946 0018"));

            CData.CurrentCALoginMode = CData.CACurrentLoginMode.ServerMode;
            CData.LstServerDialModification = ServerDialMod(5, true, null, Row("+44", "0"));
            // The server's remove0 drops "(0)". "+44" becomes "0", so the result has one leading
            // zero after "9".
            Assert.Equal("902079460018", Modify("+44 (0)20 7946 0018"));
            CData.LstServerDialModification.remove0 = false;
            Assert.Equal("9002079460018", Modify("+44 (0)20 7946 0018"));
        }

        [Fact]
        public void FirstMatchingEntryWins()
        {
            // The empty first row never matches. "+44" comes before "+4420", so the shorter entry
            // is applied and the "0" row after it is not.
            CData.dtblDialModification = DialTable("", "X", "+44", "0", "+4420", "", "0", "X");
            Assert.Equal("902079460018", Modify("+44 20 7946 0018"));

            CData.CurrentCALoginMode = CData.CACurrentLoginMode.ServerMode;
            CDataStrucServerInfor.DialModTable disabled = Row("+44", "X");
            // Clearing blnumberToRemove disables the row even though its number would match.
            disabled.blnumberToRemove = false;
            CData.LstServerDialModification = ServerDialMod(5, true, null, disabled, Row("+4420", ""), Row("+", "00"));
            Assert.Equal("979460018", Modify("+44 20 7946 0018"));

            // an entry that adds nothing lets the next entries go on
            CData.LstServerDialModification = ServerDialMod(5, true, null, Row("+44", null), Row("20", "020"), Row("0", "X"));
            // "+44" is removed with no addition, so matching continues. "20" becomes "020" and
            // matching stops, which leaves the "0"-to-"X" row unused.
            Assert.Equal("902079460018", Modify("+44 20 7946 0018"));
        }

        [Fact]
        public void NoMatchAddsTheOtherPrefix()
        {
            CData.dtblDialModification = DialTable();
            CData.strDMOther = "0";
            // With all rows empty, the "+" is dropped and strDMOther "0" is put before "15550100".
            // The 8 digits are CO, so "9" is added.
            Assert.Equal("9015550100", Modify("+1 555 0100"));

            CData.CurrentCALoginMode = CData.CACurrentLoginMode.ServerMode;
            CData.LstServerDialModification = ServerDialMod(5, true, null, Row("+", "00"));
            // "+" does not match and the server's other prefix is null, so only "9" goes before
            // the digits.
            Assert.Equal("979460018", Modify("7946 0018"));
        }

        [Fact]
        public void AccessCodeMakesAnyNumberNonCO()
        {
            // The access code is placed after feature 4's "7" and before the number. The result is
            // always non-CO, however long the number.
            Assert.Equal("7312001 non-CO", Modify("2001", "31"));
            // With an access code, no dial modification row is applied. Only the "+" and spaces
            // are removed.
            Assert.Equal("731442079460018 non-CO", Modify("+44 20 7946 0018", "31"));
            Assert.False(CData.bIsCOLine);
        }

        [Fact]
        public void NetworkPrefixOnlyInServerModeWithAnotherServerUp()
        {
            NetworkOfTwo(true);
            // In PBX mode another server's access code is not added, even for pbxId 2.
            Assert.Equal("2001 non-CO", Modify("2001", pbxId: 2));

            CData.CurrentCALoginMode = CData.CACurrentLoginMode.ServerMode;
            CData.LstServerDialModification = ServerDialMod(5, true, null);
            // Server mode with server 2 up gives "7", then server 2's access code "52", then the
            // number.
            Assert.Equal("7522001 non-CO", Modify("2001", pbxId: 2));
            Assert.Equal("2001 non-CO", Modify("2001", pbxId: 1));
            // With addNetworkPrefix false the number is returned without the network prefix, even
            // for the remote server.
            Assert.Equal("2001 non-CO", Modify("2001", addNetworkPrefix: false, pbxId: 2));

            NetworkOfTwo(false);
            // A network login needs another server that is up. Server 2 is down here, so its
            // prefix is no longer added.
            Assert.False(m_Dial.IsNetworkLogin());
            Assert.Equal("2001 non-CO", Modify("2001", pbxId: 2));
        }

        [Fact]
        public void AccessCodeOnlyForAnotherServerAddress()
        {
            NetworkOfTwo(true);
            // The own server (ascId 1) and an unknown id both give an empty code.
            Assert.Equal("", m_Dial.GetPBXAccessCode(1));
            Assert.Equal("", m_Dial.GetPBXAccessCode(3));

            CData.g_lstOtherCAServersInfoList[1].CAServerIPAddress = "127.0.0.1";
            // Server 2 now shares the own server's address and port, so no code is returned.
            Assert.Equal("", m_Dial.GetPBXAccessCode(2));
            CData.g_lstOtherCAServersInfoList[1].CAServerPortNo = 33334;
            // A different port is enough to tell the servers apart, so the code comes back.
            Assert.Equal("52", m_Dial.GetPBXAccessCode(2));
            CData.g_lstOtherCAServersInfoList[1].bCAServerFeatureNo = false;
            // The code is returned only while its flag bCAServerFeatureNo is set, whatever the
            // string holds.
            Assert.Equal("", m_Dial.GetPBXAccessCode(2));

            CData.g_lstOtherCAServersInfoList.RemoveAt(1);
            // Only the own server is left, so there is no network login.
            Assert.False(m_Dial.IsNetworkLogin());
        }
        #endregion

        #region Key mapping rules
        [Fact]
        public void KeyLookUpsTrimAndNeedVersionOneRows()
        {
            clsKeyMapping info = new clsKeyMapping();
            // The true argument loads the table as version two. With version one empty, no mapping
            // is reported and lookups fail.
            CData.KeyMappingData.PopulateTable(true, KeyTable("Start Chat", "Ctrl+T"));
            Assert.False(CData.KeyMappingData.IsKeyMappingExist());
            Assert.False(CData.KeyMappingData.GetKeyMappingByKeyName("Start Chat", info));

            CData.KeyMappingData.PopulateTable(false, KeyTable("Hold", "Ctrl+H"));
            // The name is trimmed before matching. Start Chat is found in the version-two table
            // once version one has rows.
            Assert.True(CData.KeyMappingData.GetKeyMappingByKeyName(" Start Chat ", info));
            Assert.Equal("id-Ctrl+T", info.KeyID);
            // A key ID of only whitespace matches nothing.
            Assert.False(CData.KeyMappingData.GetKeyMappingByKeyID(" ", info));
            Assert.False(CData.KeyMappingData.GetKeyMappingByKeyName("Answer", info));
        }

        [Fact]
        public void FullTableComesBackInKeyOrder()
        {
            // Reads every string constant in KeyName by reflection. The next assert ties their
            // count to the KeyMapping enum.
            string[] names = typeof(clsKeyMappingData.KeyName).GetFields().Select(f => (string)f.GetValue(null)).ToArray();
            Assert.Equal(Enum.GetValues(typeof(clsKeyMappingData.KeyMapping)).Length, names.Length);
            // The names are reversed and given empty keys, then split. Take(20) holds 10 name/key
            // pairs for version one, and the rest go to version two.
            string[] rows = Enumerable.Reverse(names).SelectMany(n => new[] { n, "" }).ToArray();
            CData.KeyMappingData.PopulateTable(KeyTable(rows.Take(20).ToArray()), KeyTable(rows.Skip(20).ToArray()));

            // Whatever the load order and the split, the names come back in the order of the
            // KeyName constants.
            Assert.Equal(names, CData.KeyMappingData.GetKeyMappings().Select(k => k.KeyName));
        }

        [Fact]
        public void ChangesAreTrackedUntilReset()
        {
            CData.KeyMappingData.PopulateTable(KeyTable("Hold", "Ctrl+H", "Answer", "F2"), KeyTable("Start Chat", "Ctrl+T"));
            // A null or empty update changes nothing and returns false.
            Assert.False(CData.KeyMappingData.UpdateKeyMapping(null));
            Assert.False(CData.KeyMappingData.UpdateKeyMapping(new clsKeyMappings()));
            // " Ctrl+H " counts as equal to "Ctrl+H", so an update holding the same keys reports
            // no change.
            Assert.False(CData.KeyMappingData.UpdateKeyMapping(Mappings("Hold", " Ctrl+H ", "Answer", "F2")));

            Assert.True(CData.KeyMappingData.UpdateKeyMapping(Mappings("Answer", "F9")));
            // Answer belongs to the version-one table, so only that version is marked changed.
            Assert.True(CData.KeyMappingData.GetKeyMappingV1().IsChanged());
            Assert.False(CData.KeyMappingData.GetKeyMappingV2().IsChanged());
            CData.KeyMappingData.ResetKeyMapping();
            // After the reset, F9 is the stored key, so the same update is no longer a change.
            Assert.False(CData.KeyMappingData.UpdateKeyMapping(Mappings("Answer", "F9")));
        }

        [Fact]
        public void AssignedKeyExistsUnlessItIsTheSameKey()
        {
            clsKeyMappings infos = Mappings("Hold", "Ctrl+H", "Answer", "F2");

            // With the flag true, the row with the same ID is skipped. ID 2 collides with Hold's
            // Ctrl+H, but ID 1 does not.
            Assert.True(infos.IsAssignKeyExist(new clsKeyMapping { ID = 2, AssignKey = "Ctrl+H" }, true));
            Assert.False(infos.IsAssignKeyExist(new clsKeyMapping { ID = 1, AssignKey = "Ctrl+H" }, true));
            // With the flag false, IDs are ignored and any row holding the key counts.
            Assert.True(infos.IsAssignKeyExist(new clsKeyMapping { ID = 1, AssignKey = "Ctrl+H" }, false));
            Assert.False(infos.IsAssignKeyExist(new clsKeyMapping { ID = 1, AssignKey = "F3" }, false));
        }
        #endregion

        #region Queue rules
        [Fact]
        public void LockFreeQueueKeepsOrderAcrossTwoThreads()
        {
            LockFreeQueue<string> queue = new LockFreeQueue<string>();
            string item;
            // Dequeue on an empty queue returns false instead of blocking.
            Assert.False(queue.Dequeue(out item));

            Thread producer = new Thread(() =>
            {
                for (int i = 0; i < 20000; i++)
                {
                    queue.Enqueue(i.ToString());
                }
            });
            producer.Start();
            List<string> received = new List<string>();
            // The main thread spins on Dequeue, which fails while the producer is behind. Only
            // successful dequeues are counted.
            while (received.Count < 20000)
            {
                if (queue.Dequeue(out item))
                {
                    received.Add(item);
                }
            }

            Assert.True(producer.Join(10000));
            // All 20000 strings arrive in the order they were enqueued, and the queue is empty
            // afterwards.
            Assert.Equal(Enumerable.Range(0, 20000).Select(i => i.ToString()), received);
            Assert.False(queue.Dequeue(out item));
        }
        #endregion
    }
}
