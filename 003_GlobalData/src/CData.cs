/*
 * Holds client-wide state in static fields and provides two services that read it: key-mapping
 * storage and dial-number rewriting. Other code fills CData and CAcqInfo.
 * CGlobalDialModifier.ModifyPhoneNumber then branches on CData.CurrentCALoginMode to take its
 * minimum length, prefixes and replacement rules either from the PBX-mode fields and DataTable or
 * from the server dial-mod object. clsKeyMappingData keeps two clsKeyMappings lists loaded from
 * DataTables. Lookups try the first list, then the second, and copy the match into a caller
 * object. GetKeyMappings merges copies of both lists into enum order for editing, and
 * UpdateKeyMapping pushes edits back and flags them until ResetKeyMapping. A compare-and-swap
 * helper and a linked-list node complete the file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ClientEngine.DataStructure;
using System.Runtime.CompilerServices;
using System.Data;

namespace GlobalData
{
    /// <summary>
    /// Three static dictionaries behind plain get/set properties. Each stays null until a caller
    /// assigns it, and a set replaces the whole dictionary rather than merging into it; every
    /// reader shares the same instance.
    /// </summary>
    public class CAcqInfo
    {
        private static Dictionary<string, List<string>> _incomingGroupMemberDictionary;
        private static Dictionary<string, CDataStructGetListMember.ExtensionGroupMember> _extensionGroupMemberDictionary;
        private static Dictionary<string, CDataStructGetListMember.IncomingGroupList> _incomingGroupDictionary;

        public static Dictionary<string, List<string>> IncomingGroupMemberDictionary
        {
            get { return CAcqInfo._incomingGroupMemberDictionary; }
            set { CAcqInfo._incomingGroupMemberDictionary = value; }
        }
        public static Dictionary<string, CDataStructGetListMember.ExtensionGroupMember> ExtensionGroupMemberDictionary
        {
            get { return CAcqInfo._extensionGroupMemberDictionary; }
            set { CAcqInfo._extensionGroupMemberDictionary = value; }
        }
        public static Dictionary<string, CDataStructGetListMember.IncomingGroupList> IncomingGroupDictionary
        {
            get { return CAcqInfo._incomingGroupDictionary; }
            set { CAcqInfo._incomingGroupDictionary = value; }
        }
    }
}

namespace GlobalData
{
    // CData class contains data shared across the client.
    public class CData
    {
        #region Declarations

        // Modified for Scenario 46380
        public static string strInitiator = string.Empty;
        // For Handling Disconnect Request from endpoint
        public static bool bIsDisconnected = false;

        public static PortType Port_Type = PortType.None;
        public static string strTrunkUsed = "";
        public static string strVMExt = "";
        public static string strExt;

        // Identifies whether Owned Vm or Network Vm
        public static bool bIsOwnVM = false;

        /// <summary>
        /// Selects the dial-modification source CGlobalDialModifier reads. PBXMode uses
        /// iDMMinLength, strDMOther, strRemoveZero and dtblDialModification; ServerMode uses
        /// LstServerDialModification.
        /// </summary>
        public enum CACurrentLoginMode
        {
            PBXMode = 0,
            ServerMode = 1
        }

        /// <summary>
        /// Starts as PBXMode, so until something sets ServerMode the dial modifier reads the
        /// PBX-mode fields and the DataTable.
        /// </summary>
        public static CACurrentLoginMode CurrentCALoginMode = CACurrentLoginMode.PBXMode;

        public static int MYLISTTABLIMIT = 5;
        public static int MYLISTCONTACTLIMIT = 128;

        // Include CO Lines Enhance
        public static string strContactType = string.Empty;
        /// <summary>
        /// ModifyPhoneNumber sets this true on its CO branch and false on its non-CO branch, so it
        /// reflects only the most recently processed number.
        /// </summary>
        public static bool bIsCOLine = false;

        /// <summary>
        /// Values start at 1 and None is 5, so default(ConsoleMovement), which is 0, is not a named
        /// member and is not None.
        /// </summary>
        public enum ConsoleMovement
        {
            MoveUp = 1,
            MoveDown = 2,
            MoveLeft = 3,
            MoveRight = 4,
            None = 5
        }

        public static bool bRedirectVM = false;

        // Defect 1303
        public static bool bIsDialBoxFocus = false;

        /// <summary>
        /// None is 3, not 0, so default(TransferButton) is TransferButtonPress; the field below is
        /// set to None explicitly for that reason.
        /// </summary>
        public enum TransferButton
        {
            TransferButtonPress = 0,
            TransferShortCutPress = 1,
            UnscreenedTransferPress = 2,
            None = 3
        }

        public static TransferButton transferButton = TransferButton.None;

        // DI #24392
        public static bool b2WayRec = false;

        // Key Mapping Data Collection
        public static GlobalData.DataAccess.clsKeyMappingData KeyMappingData = new GlobalData.DataAccess.clsKeyMappingData();

        // Remove Leading Zero Enhance
        public static bool strRemoveZero = false;

        // Dialmodifier Minimum Length Enhance
        public static int iDMMinLength = 0;

        // DialModifier Other Enhance
        public static string strDMOther = "";

        // Initiate Call Popup Enabler
        public static int iCallPopup = 0;

        // TriStar 4.2 Phase 3B - Network
        public static int iOwnServerAscId = 1;
        /// <summary>
        /// The dial-modifier code branches only on CurrentCALoginMode, not on this flag.
        /// </summary>
        public static bool boIsServerMode = false;

        // Model stars, list of server dial mod table
        public static List<CDataStructGetListMember.TrunkGroupList> lstTrunkGroupList = null;
        public static List<CDataStructGetListMember.TrunkGroupMember> lstGetTrunkGroupMember = null;
        public static List<CDataStructGetListMember.ParkDevice> lstParkDevice = null;
        /// <summary>
        /// Read by GetFeatureNum. Null and empty both make every feature lookup return an empty
        /// string.
        /// </summary>
        public static List<CDataStructGetListMember.FeatureList> lstFeatureList = null;
        public static List<CDataStructGetListMember.DoorphoneList> lstDoorphoneList = null;
        /// <summary>
        /// Server-mode dial-mod settings. While this is null, DMMinLength falls back to 7, DMOther
        /// to empty and DMRemoveZero to true, and DMModifyPhoneNumber leaves the number unchanged.
        /// </summary>
        public static ClientEngine.DataStructure.CDataStrucServerInfor.ServerDialMod LstServerDialModification = null;
        public static List<CDataStructGetListMember.PagingGroup> lstPagingGroup = null;
        /// <summary>
        /// Unlike its neighbours this list starts empty rather than null.
        /// </summary>
        public static List<ClientEngine.DataStructure.CDataStrucServerInfor.ServerVMInfo> lstServerVMInforList = new List<ClientEngine.DataStructure.CDataStrucServerInfor.ServerVMInfo>();
        /// <summary>
        /// When this is null, IsNetworkLogin gives false and GetPBXAccessCode gives an empty code.
        /// GetPBXAccessCode also compares each entry against element 0.
        /// </summary>
        public static List<ClientEngine.DataStructure.CDataStrucServerInfor.OtherCAServersInfo> g_lstOtherCAServersInfoList = null;
        public static CDataStrucServerInfor.GetCAServerUserProfile g_CaServerUserProfile =
                new CDataStrucServerInfor.GetCAServerUserProfile();

        public static List<CDataStructGetListMember.ExternalSensorList> lstExternalSensorList = null;
        public static List<CDataStructGetListMember.VMGroupList> lstVMGroupList = null;

        // VMGroupMember to get extension vmadmin - for Private VM redirect and transfer
        public static List<CDataStructGetListMember.VMGroupMember> lstVMGroupMember = null;

        public static List<CDataStructGetListMember.SVMList> lstSVMList = null;

        // Server Transfer Redirect
        private static List<CDataStructGetListMember.CentralizedVMList> m_lstGetCentralizedVMList = new List<CDataStructGetListMember.CentralizedVMList>();
        // pbxNumber added for SVM redirect
        private static string m_pbxNumber = string.Empty;
        /// <summary>
        /// The backing list starts empty, but the setter stores whatever it is given, null
        /// included.
        /// </summary>
        public static List<CDataStructGetListMember.CentralizedVMList> lstGetCentralizedVMList
        {
            get { return CData.m_lstGetCentralizedVMList; }
            set { CData.m_lstGetCentralizedVMList = value; }
        }
        public static string PbxNumber
        {
            get { return CData.m_pbxNumber; }
            set { CData.m_pbxNumber = value; }
        }

        // for Grid Redirect_Split_Operations
        public static string strRedirectNumber = "";

        public static DataTable dtblRedirectHistory;
        /// <summary>
        /// PBX-mode rewrite table read by DMModifyPhoneNumber. Rows 0 to MAXSIZE_TELNUMMAP-1 are
        /// indexed directly, column 1 holding the leading digits to strip and column 2 the digits
        /// to insert. The table must hold at least that many rows, and an empty column 1 disables a
        /// row.
        /// </summary>
        public static DataTable dtblDialModification;

        /// <summary>
        /// Not initialised, so as a static enum it starts as basic (0).
        /// </summary>
        public static CAMode CurrentCAMode;

        public static bool bParkChgCursor = false;
        #endregion

        #region Enumerations
        public enum CAMode
        {
            basic = 0,
            pro = 1,
            protrial = 2,
            supervisor = 3,
            console = 4,
            consoletrial = 5
        }

        /// <summary>
        /// SLT to NewDPT take 1 to 4 implicitly. The later members carry explicit values with gaps,
        /// so adding a member among the first four would renumber them but not the explicit ones.
        /// </summary>
        public enum PortType
        {
            None = 0,
            SLT,
            APT,
            OldDPT,
            NewDPT,
            ISDN = 8,
            PS = 10,
            IPPT = 12,
            IPPTP2P = 13,
            SIP = 14
        }
        #endregion
    }
}

namespace GlobalData
{
    namespace DataStructure
    {
        /// <summary>
        /// Derived classes must supply both members: Copy takes another instance's state, and
        /// IsEqual compares against one.
        /// </summary>
        public abstract class clsBase
        {
            public abstract void Copy(clsBase Clone);
            public abstract bool IsEqual(clsBase x);
        }
    }
}

namespace GlobalData
{
    namespace DataStructure
    {
        public class clsKeyMapping
        {
            /// <summary>
            /// Column names that clsKeyMappings.PopulateData looks up in each DataRow. A column
            /// renamed in the table must be renamed here too, or the DataRow indexer throws.
            /// </summary>
            public struct COL
            {
                public const string PID = "PID";
                public const string ID = "ID";
                public const string KEYNAME = "Keyname";
                public const string ASSIGNEDKEY = "AssignedKey";
                public const string KEYID = "KeyID";
                public const string DBVERSION = "DBVersion";
            }

            /// <summary>
            /// Row identifier. UpdateChanges never overwrites it, and IsAssignKeyExist uses it to
            /// tell an entry from itself.
            /// </summary>
            public int ID;
            public string KeyName = string.Empty;
            public string AssignKey = string.Empty;
            public string KeyID = string.Empty;
            /// <summary>
            /// UpdateChanges sets this when AssignKey changes and ResetChanges clears it. Copy
            /// carries it across, and PopulateData leaves it false.
            /// </summary>
            public bool IsChanged;

            public clsKeyMapping() { }

            /// <summary>
            /// Delegates to Copy. A null argument leaves the defaults: ID 0, empty strings and
            /// IsChanged false.
            /// </summary>
            public clsKeyMapping(clsKeyMapping Clone)
            {
                this.Copy(Clone);
            }

            /// <summary>
            /// Copies all five fields, IsChanged included; a null argument returns with nothing
            /// changed. Because the method is virtual, the copy constructor's call reaches any
            /// override.
            /// </summary>
            public virtual void Copy(clsKeyMapping Clone)
            {
                if (Clone == null)
                {
                    return;
                }

                ID = Clone.ID;
                KeyName = Clone.KeyName;
                AssignKey = Clone.AssignKey;
                KeyID = Clone.KeyID;
                IsChanged = Clone.IsChanged;
            }
            
            /// <summary>
            /// Equal when the IDs match and the name, assigned key and key ID match after trimming,
            /// compared case-sensitively; IsChanged is ignored. For example, "Hold " equals "Hold"
            /// but "hold" does not. x and its three strings must be non-null.
            /// </summary>
            public bool IsEqual(clsKeyMapping x)
            {
                if (x.ID == ID && x.KeyName.Trim().Equals(KeyName.Trim()) && x.AssignKey.Trim().Equals(AssignKey.Trim()) && x.KeyID.Trim().Equals(KeyID.Trim()))
                {
                    return true;
                }

                return false;
            }
        }
    }
}

namespace GlobalData
{
    namespace DataAccess
    {
        public class clsKeyMappingData
        {
            public static string m_Version = "0.3";

            /// <summary>
            /// Each member's value, 0 to 34, is the list index GetKeyMappings moves that action to.
            /// Each pairs with the KeyName constant of the same name, except UnscreenedTransfer,
            /// which pairs with AutomaticUnscreened. Adding an action needs a member here, a
            /// KeyName constant and a SetPosition call.
            /// </summary>
            public enum KeyMapping
            {
                MoveToDialBox,
                Answer,
                Release,
                Transfer,
                UnscreenedTransfer,
                Hold,
                Conference,
                AutoPark,
                ManualPark,
                ParkRetrieve,
                Redirect,
                Message,
                WriteMemo,
                GroupPage,
                Redial,
                PickUp,
                SpeedDial,
                TransfertoVoiceMail,
                Split,
                ForwardDND,
                RecordtoVM,
                SendFlash,
                Account,
                SendDTMF,
                Door,
                CopyNCall,
                SetCallBack,
                CallWaitingTone,
                ListenIn,
                OverideConference,
                TakeOver,
                StartChat,
                MoveCallFocusUp,
                MoveCallFocusDown,
                GroupConference,
            }

            /// <summary>
            /// Matched against the Keyname column after trimming and case-sensitively. A difference
            /// in spelling or case leaves that action unplaced by SetPosition.
            /// </summary>
            public struct KeyName
            {
                public const string MoveToDialBox = "Move to Dial Box";
                public const string Answer = "Answer";
                public const string Release = "Release";
                public const string Transfer = "Transfer";
                public const string AutomaticUnscreened = "Automatic Unscreened Transfer for Operator Console";
                public const string Hold = "Hold";
                public const string Conference = "Conference";
                public const string AutoPark = "Auto Park";
                public const string ManualPark = "Manual Park";
                public const string ParkRetrieve = "Park Retrieve";
                public const string Redirect = "Redirect";
                public const string Message = "Message";
                public const string WriteMemo = "Write Memo";
                public const string GroupPage = "Group Page";
                public const string Redial = "Redial";
                public const string PickUp = "Pick Up";
                public const string SpeedDial = "Speed Dial";
                public const string TransfertoVoiceMail = "Transfer to Voice Mail";
                public const string Split = "Split";
                public const string ForwardDND = "Forward/Do Not Disturb";
                public const string RecordtoVM = "Record to Voice Mail";
                public const string SendFlash = "Send Flash (EFA)";
                public const string Account = "Account";
                public const string SendDTMF = "Send Tone (DTMF)";
                public const string Door = "Door";
                public const string CopyNCall = "Copy & Call <Global Key>";
                public const string SetCallBack = "Set Call Back";
                public const string CallWaitingTone = "Call waiting tone";
                public const string ListenIn = "Listen in";
                public const string OverideConference = "Override(Conference)";
                public const string TakeOver = "Take Over";
                public const string StartChat = "Start Chat";
                public const string MoveCallFocusUp = "Move Call focus(up)";
                public const string MoveCallFocusDown = "Move Call focus(down)";
                public const string GroupConference = "Group Conference";
            }

            /// <summary>
            /// Filled through PopulateData with false. Every lookup searches this list first and
            /// treats an empty list as meaning no mappings at all.
            /// </summary>
            private GlobalData.DataStructure.clsKeyMappings m_KeyMappingsV1
                = new GlobalData.DataStructure.clsKeyMappings();
            /// <summary>
            /// Filled through PopulateData with true and searched only after the first list misses.
            /// </summary>
            private GlobalData.DataStructure.clsKeyMappings m_KeyMappingsV2
                = new GlobalData.DataStructure.clsKeyMappings();

            public clsKeyMappingData() { }

            /// <summary>
            /// PopulateData clears each list first, so calling this again replaces both lists
            /// instead of appending to them.
            /// </summary>
            public void PopulateTable(DataTable dtKeyMappingV1, DataTable dtKeyMappingV2)
            {
                m_KeyMappingsV1.PopulateData(false, dtKeyMappingV1);
                m_KeyMappingsV2.PopulateData(true, dtKeyMappingV2);
            }

            /// <summary>
            /// Reloads only the list chosen by the flag and leaves the other as it was.
            /// </summary>
            public void PopulateTable(bool bHasVersion, DataTable dt)
            {
                if (bHasVersion)
                {
                    m_KeyMappingsV2.PopulateData(true, dt);
                }
                else
                {
                    m_KeyMappingsV1.PopulateData(false, dt);
                }
            }

            /// <summary>
            /// An empty V1 returns false without consulting V2. Otherwise V1 is searched, then V2,
            /// and the first hit is copied into info, which the caller must create. For example, a
            /// KeyID present only in V2 returns true with info filled from V2.
            /// </summary>
            public bool GetKeyMappingByKeyID(string KeyID, GlobalData.DataStructure.clsKeyMapping info)
            {
                if (m_KeyMappingsV1.Count == 0)
                {
                    return false;
                }

                if (!m_KeyMappingsV1.GetByKeyID(KeyID, info))
                {
                    if (!m_KeyMappingsV2.GetByKeyID(KeyID, info))
                    {
                        return false;
                    }

                    return true;
                }

                return true;
            }

            /// <summary>
            /// Same order and rules as GetKeyMappingByKeyID, with the match made on trimmed KeyName
            /// instead.
            /// </summary>
            public bool GetKeyMappingByKeyName(string KeyName, GlobalData.DataStructure.clsKeyMapping info)
            {
                if (m_KeyMappingsV1.Count == 0)
                {
                    return false;
                }

                if (!m_KeyMappingsV1.GetByKeyName(KeyName, info))
                {
                    if (!m_KeyMappingsV2.GetByKeyName(KeyName, info))
                    {
                        return false;
                    }

                    return true;
                }

                return true;
            }

            /// <summary>
            /// Tests only V1, in line with the lookups, which also give up when V1 is empty.
            /// </summary>
            public bool IsKeyMappingExist()
            {
                if (m_KeyMappingsV1.Count == 0)
                {
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Returns the live list, not a copy, so changes made through it affect later lookups.
            /// </summary>
            public GlobalData.DataStructure.clsKeyMappings GetKeyMappingV1()
            {
                return m_KeyMappingsV1;
            }

            public GlobalData.DataStructure.clsKeyMappings GetKeyMappingV2()
            {
                return m_KeyMappingsV2;
            }

            /// <summary>
            /// Builds a new list of copies of V1 followed by V2, then swaps each action's entry
            /// into the index equal to its enum value. Example: from [Answer, Move to Dial Box,
            /// ...], the first call finds "Move to Dial Box" at 1 and swaps it to 0, leaving Answer
            /// at 1 for the next call. A missing name, or a list shorter than the index, leaves
            /// that slot as it was. Edits to the result reach V1 and V2 only through
            /// UpdateKeyMapping.
            /// </summary>
            public GlobalData.DataStructure.clsKeyMappings GetKeyMappings()
            {
                GlobalData.DataStructure.clsKeyMappings KeyMappings = new GlobalData.DataStructure.clsKeyMappings();

                KeyMappings.Append(m_KeyMappingsV1);
                KeyMappings.Append(m_KeyMappingsV2);

                // The calls run in enum order and each moves its entry only into its own slot.
                // Entries already placed at lower indexes therefore stay put unless a name appears
                // twice, because FindIndex returns the first occurrence.
                KeyMappings.SetPosition(KeyMapping.MoveToDialBox, KeyName.MoveToDialBox);
                KeyMappings.SetPosition(KeyMapping.Answer, KeyName.Answer);
                KeyMappings.SetPosition(KeyMapping.Release, KeyName.Release);
                KeyMappings.SetPosition(KeyMapping.Transfer, KeyName.Transfer);
                KeyMappings.SetPosition(KeyMapping.UnscreenedTransfer, KeyName.AutomaticUnscreened);
                KeyMappings.SetPosition(KeyMapping.Hold, KeyName.Hold);
                KeyMappings.SetPosition(KeyMapping.Conference, KeyName.Conference);
                KeyMappings.SetPosition(KeyMapping.AutoPark, KeyName.AutoPark);
                KeyMappings.SetPosition(KeyMapping.ManualPark, KeyName.ManualPark);
                KeyMappings.SetPosition(KeyMapping.ParkRetrieve, KeyName.ParkRetrieve);
                KeyMappings.SetPosition(KeyMapping.Redirect, KeyName.Redirect);
                KeyMappings.SetPosition(KeyMapping.Message, KeyName.Message);
                KeyMappings.SetPosition(KeyMapping.WriteMemo, KeyName.WriteMemo);
                KeyMappings.SetPosition(KeyMapping.GroupPage, KeyName.GroupPage);
                KeyMappings.SetPosition(KeyMapping.Redial, KeyName.Redial);
                KeyMappings.SetPosition(KeyMapping.PickUp, KeyName.PickUp);
                KeyMappings.SetPosition(KeyMapping.SpeedDial, KeyName.SpeedDial);
                KeyMappings.SetPosition(KeyMapping.TransfertoVoiceMail, KeyName.TransfertoVoiceMail);
                KeyMappings.SetPosition(KeyMapping.Split, KeyName.Split);
                KeyMappings.SetPosition(KeyMapping.ForwardDND, KeyName.ForwardDND);
                KeyMappings.SetPosition(KeyMapping.RecordtoVM, KeyName.RecordtoVM);
                KeyMappings.SetPosition(KeyMapping.SendFlash, KeyName.SendFlash);
                KeyMappings.SetPosition(KeyMapping.Account, KeyName.Account);
                KeyMappings.SetPosition(KeyMapping.SendDTMF, KeyName.SendDTMF);
                KeyMappings.SetPosition(KeyMapping.Door, KeyName.Door);
                KeyMappings.SetPosition(KeyMapping.CopyNCall, KeyName.CopyNCall);
                KeyMappings.SetPosition(KeyMapping.SetCallBack, KeyName.SetCallBack);
                KeyMappings.SetPosition(KeyMapping.CallWaitingTone, KeyName.CallWaitingTone);
                KeyMappings.SetPosition(KeyMapping.ListenIn, KeyName.ListenIn);
                KeyMappings.SetPosition(KeyMapping.OverideConference, KeyName.OverideConference);
                KeyMappings.SetPosition(KeyMapping.TakeOver, KeyName.TakeOver);
                KeyMappings.SetPosition(KeyMapping.StartChat, KeyName.StartChat);
                KeyMappings.SetPosition(KeyMapping.MoveCallFocusUp, KeyName.MoveCallFocusUp);
                KeyMappings.SetPosition(KeyMapping.MoveCallFocusDown, KeyName.MoveCallFocusDown);
                KeyMappings.SetPosition(KeyMapping.GroupConference, KeyName.GroupConference);

                return KeyMappings;
            }

            /// <summary>
            /// A null or empty argument returns false and changes nothing. Each entry of V1 and V2
            /// takes the assigned key and key ID of the same-named entry in infos when the assigned
            /// keys differ. The result is true if any entry in either list is flagged, including
            /// flags left by an earlier call that ResetKeyMapping has not cleared.
            /// </summary>
            public bool UpdateKeyMapping(GlobalData.DataStructure.clsKeyMappings infos)
            {
                if (infos == null)
                {
                    return false;
                }

                if (infos.Count == 0)
                {
                    return false;
                }

                m_KeyMappingsV1.UpdateChanges(infos);
                m_KeyMappingsV2.UpdateChanges(infos);

                if (m_KeyMappingsV1.IsChanged())
                {
                    return true;
                }

                if (m_KeyMappingsV2.IsChanged())
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Clears only the change flags; the updated keys stay in place.
            /// </summary>
            public void ResetKeyMapping()
            {
                m_KeyMappingsV1.ResetChanges();
                m_KeyMappingsV2.ResetChanges();
            }
        }
    }
}

namespace GlobalData
{
    namespace DataStructure
    {
        /// <summary>
        /// A list of key mappings that can be searched by key ID, name or assigned key. All three
        /// searches compare trimmed values case-sensitively and take the first match. They copy the
        /// match into a caller-supplied object instead of returning the stored instance.
        /// </summary>
        public class clsKeyMappings : List<clsKeyMapping>
        {
            public clsKeyMappings()
            {

            }

            /// <summary>
            /// These three predicates trim both sides, so surrounding whitespace never decides a
            /// match. The stored field being tested must be non-null.
            /// </summary>
            private bool FindByKeyID(clsKeyMapping e, string KeyID)
            {
                if (e.KeyID.Trim().Equals(KeyID.Trim()))
                {
                    return true;
                }

                return false;
            }

            private bool FindByKeyName(clsKeyMapping e, string KeyName)
            {
                if (e.KeyName.Trim().Equals(KeyName.Trim()))
                {
                    return true;
                }

                return false;
            }

            private bool FindByAssignedKey(clsKeyMapping e, string AssignKey)
            {
                if (e.AssignKey.Trim().Equals(AssignKey.Trim()))
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Clears the list, then adds one entry per row, in row order, read from the four
            /// columns named in COL. ID goes through Convert.ToInt32, so that column may hold any
            /// numeric type or a numeric string. Row order becomes list order, which GetKeyMappings
            /// later rearranges.
            /// </summary>
            public void PopulateData(bool bHasVersion, DataTable dt)
            {
                Clear();

                foreach (DataRow r in dt.Rows)
                {
                    clsKeyMapping info = new clsKeyMapping();

                    info.ID = Convert.ToInt32(r[clsKeyMapping.COL.ID]);
                    info.KeyName = r[clsKeyMapping.COL.KEYNAME].ToString();
                    info.AssignKey = r[clsKeyMapping.COL.ASSIGNEDKEY].ToString();
                    info.KeyID = r[clsKeyMapping.COL.KEYID].ToString();

                    Add(info);
                }
            }

            /// <summary>
            /// Returns false before searching when the list is empty, KeyID is blank or whitespace,
            /// or info is null; KeyID itself must be non-null because it is trimmed. On a hit, info
            /// receives a copy of the stored entry, so changing info leaves the list untouched.
            /// </summary>
            public bool GetByKeyID(string KeyID, clsKeyMapping info)
            {
                if (Count == 0)
                {
                    return false;
                }

                if (String.IsNullOrEmpty(KeyID.Trim()))
                {
                    return false;
                }

                if (info == null)
                {
                    return false;
                }

                clsKeyMapping r = Find(delegate(clsKeyMapping e)
                {
                    return FindByKeyID(e, KeyID);
                });

                if (r != null)
                {
                    info.Copy(r);
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Same guards and copy-out as GetByKeyID, matching on the trimmed key name.
            /// </summary>
            public bool GetByKeyName(string KeyName, clsKeyMapping info)
            {
                if (Count == 0)
                {
                    return false;
                }

                if (String.IsNullOrEmpty(KeyName.Trim()))
                {
                    return false;
                }

                if (info == null)
                {
                    return false;
                }

                clsKeyMapping r = Find(delegate(clsKeyMapping e)
                {
                    return FindByKeyName(e, KeyName);
                });

                if (r != null)
                {
                    info.Copy(r);
                    return true;
                }

                return false;
            }

            /// <summary>
            /// A blank AssignKey returns false, which lets IsAssignKeyExist treat an unassigned key
            /// as no conflict.
            /// </summary>
            public bool GetByAssignKey(string AssignKey, clsKeyMapping info)
            {
                if (Count == 0)
                {
                    return false;
                }

                if (String.IsNullOrEmpty(AssignKey.Trim()))
                {
                    return false;
                }

                if (info == null)
                {
                    return false;
                }

                clsKeyMapping r = Find(delegate(clsKeyMapping e)
                {
                    return FindByAssignedKey(e, AssignKey);
                });

                if (r != null)
                {
                    info.Copy(r);
                    return true;
                }

                return false;
            }


            /// <summary>
            /// Gives -1 for an empty list, a blank name or no match; otherwise the index of the
            /// first entry whose trimmed name matches case-sensitively.
            /// </summary>
            private int GetIndexByKeyName(string KeyName)
            {
                if (Count == 0)
                {
                    return -1;
                }

                if (String.IsNullOrEmpty(KeyName.Trim()))
                {
                    return -1;
                }

                return FindIndex(delegate(clsKeyMapping e)
                {
                    return FindByKeyName(e, KeyName);
                });
            }

            /// <summary>
            /// Adds a copy of each entry through the copy constructor, so the two lists never share
            /// entry objects. infos must be non-null.
            /// </summary>
            public void Append(clsKeyMappings infos)
            {

                foreach (clsKeyMapping r in infos)
                {
                    clsKeyMapping info = new clsKeyMapping(r);

                    Add(info);
                }
            }

            /// <summary>
            /// The enum's numeric value is the target index: Hold (5) swaps the entry named "Hold"
            /// into index 5. Returns false when that index is outside the list or the name is
            /// absent. If the name already sits at that index, the swap changes nothing.
            /// </summary>
            public bool SetPosition(GlobalData.DataAccess.clsKeyMappingData.KeyMapping index, string KeyName)
            {
                int Index = Convert.ToInt32(index);

                if (Index < 0 || Index >= Count)
                {
                    return false;
                }

                int keyname_index = GetIndexByKeyName(KeyName);
                if (keyname_index == -1)
                {
                    return false;
                }

                Swap(Index, keyname_index);

                return true;
            }

            private void Swap(int IndexX, int IndexY)
            {
                clsKeyMapping info = this[IndexX];

                this[IndexX] = this[IndexY];
                this[IndexY] = info;
            }

            /// <summary>
            /// Looks up each entry's name in x, and only a different trimmed AssignKey counts as a
            /// change, so a new KeyID with the same key is ignored. Example: stored Hold/F5 and
            /// incoming Hold/F6 make the stored entry F6, with the incoming KeyID trimmed and
            /// IsChanged true, while its own ID is kept. Entries with blank names are skipped
            /// because GetByKeyName rejects them.
            /// </summary>
            public void UpdateChanges(clsKeyMappings x)
            {
                for (int i = 0; i < Count; i++)
                {
                    clsKeyMapping info = new clsKeyMapping();

                    if (x.GetByKeyName(this[i].KeyName.Trim(), info))
                    {
                        if (!this[i].AssignKey.Trim().Equals(info.AssignKey.Trim()))
                        {
                            this[i].AssignKey = info.AssignKey.Trim();
                            this[i].KeyID = info.KeyID.Trim();
                            this[i].IsChanged = true;
                        }
                    }
                }
            }

            /// <summary>
            /// Clears the flag on each entry; the keys themselves are left as they are.
            /// </summary>
            public void ResetChanges()
            {
                for (int i = 0; i < Count; i++)
                {
                    if (this[i].IsChanged)
                    {
                        this[i].IsChanged = false;
                    }
                }
            }

            /// <summary>
            /// Stops at the first flagged entry; an empty list gives false.
            /// </summary>
            public bool IsChanged()
            {
                for (int i = 0; i < Count; i++)
                {
                    if (this[i].IsChanged)
                    {
                        return true;
                    }
                }

                return false;
            }

            /// <summary>
            /// Reports whether info's assigned key is already used in this list; null info or a
            /// blank key gives false. With IsCheckID, a match carrying info's own ID counts as info
            /// itself and gives false, and only the first entry holding that key is compared.
            /// Example: the list has ID 3 with F2; info with ID 3 and F2 gives false, and info with
            /// ID 4 and F2 gives true.
            /// </summary>
            public bool IsAssignKeyExist(clsKeyMapping info, bool IsCheckID)
            {
                if (info == null)
                {
                    return false;
                }

                clsKeyMapping existing = new clsKeyMapping();

                if (GetByAssignKey(info.AssignKey, existing))
                {
                    if (IsCheckID)
                    {
                        if (info.ID == existing.ID)
                        {
                            return false;
                        }
                    }

                    return true;
                }

                return false;
            }
        }
    }
}

namespace GlobalData
{
    /// <summary>
    /// Rewrites dialled numbers from CData's global settings. The single shared instance holds
    /// bIsMatchFound, which ModifyPhoneNumber clears and DMModifyPhoneNumber sets;
    /// ModifyPhoneNumber reads it straight after the rewrite to decide on the DMOther prefix.
    /// </summary>
    public class CGlobalDialModifier
    {
        private static CGlobalDialModifier m_this = null;

        private bool bIsMatchFound = false;
        // Define  MAXSIZE_TELNUMMAP so that File change can be done easily
        public int MAXSIZE_TELNUMMAP = 10;

        #region Operations

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static CGlobalDialModifier GetInstance()
        {
            if (m_this == null)
            {
                m_this = new CGlobalDialModifier();
            }

            return m_this;
        }

        /// <summary>
        /// Scans every entry without stopping, so when several share the number, the last one's
        /// digits win. Gives an empty string for a null list, an empty list or no match, and
        /// callers test for "" to see whether a feature is configured.
        /// </summary>
        public string GetFeatureNum(int iFeatureNum)
        {
            string strFeatureNum = "";

            if (CData.lstFeatureList == null)
                return string.Empty;

            if (CData.lstFeatureList.Count != 0)
            {
                foreach (CDataStructGetListMember.FeatureList prefxDial in CData.lstFeatureList)
                {
                    if (prefxDial.featureNo.Equals(iFeatureNum))
                    {
                        strFeatureNum = prefxDial.featureDigits;
                    }

                }

            }
            return strFeatureNum;
        }

        /// <summary>
        /// The phone number argument is not read; the result depends only on the feature list.
        /// </summary>
        public string GetPrefixNumber(string strPhoneNum)
        {
            return GetFeatureNum(2); //2 is Extension Selection Feature.
        }

        /// <summary>
        /// Returns null when no trunk group is given. Otherwise it returns feature 3's digits, then
        /// the trunk group, then the phone number; with feature 3 "9", group "01" and phone
        /// "5551234" the result is "9015551234". When feature 3 is absent, the trunk group is
        /// dropped and feature 2's digits prefix the phone number.
        /// </summary>
        public string GridMemorizetrunkGoupNo(string strTrunkGroupNo, string strPhoneNo)
        {
            string strTrunkGroupScenario11 = null;

            if (!string.IsNullOrEmpty(strTrunkGroupNo))
            {
                //get feature no
                string strGridTrunkGroupNo = GetFeatureNum(3);
                if (strGridTrunkGroupNo != "")//feature exists
                {
                    strTrunkGroupScenario11 = strGridTrunkGroupNo + strTrunkGroupNo + strPhoneNo;
                }
                else
                {
                    strTrunkGroupScenario11 = GetFeatureNum(2) + strPhoneNo;
                }
            }
            return strTrunkGroupScenario11;
        }

        /// <summary>
        /// '+', brackets, lowercase letters and spaces all go, and W then becomes P. For example,
        /// "(03) 12-34W5" becomes "031234W5" and then "031234P5".
        /// </summary>
        public string FilterPhoneNumber(string strPhoneNumber)
        {

            // Replaced only the unwanted characters form the DN

            // The following statement removes any character that is not number, '*', '#', 'P' and 'W'.
           
            strPhoneNumber = System.Text.RegularExpressions.Regex.Replace(strPhoneNumber, "[^0-9*#PW]", "");

            strPhoneNumber = strPhoneNumber.Replace("W", "P");

            return strPhoneNumber;
        }

        /// <summary>
        /// Chooses the length from which a number counts as a CO call: PBX mode returns
        /// CData.iDMMinLength, and server mode returns minimumDigits. The 7 survives only in server
        /// mode without dial-mod data. With iDMMinLength 0, every non-empty number dialled without
        /// an access code takes the CO path.
        /// </summary>
        public int DMMinLength()
        {
            int iLen = 0;
            iLen = 7; //Constant default DM value

            switch (CData.CurrentCALoginMode)
            {
                case CData.CACurrentLoginMode.PBXMode:
                    iLen = CData.iDMMinLength;
                    break;

                case CData.CACurrentLoginMode.ServerMode:
                    if (CData.LstServerDialModification != null)
                        iLen = CData.LstServerDialModification.minimumDigits;
                    break;
            }

            return iLen;
        }

        /// <summary>
        /// Server mode yields the other prefix only when its flag blotherAddedNumber is set;
        /// otherwise the result is empty.
        /// </summary>
        private string DMOther()
        {
            string strOther = "";
            switch (CData.CurrentCALoginMode)
            {
                case CData.CACurrentLoginMode.PBXMode:
                    strOther = CData.strDMOther;
                    break;

                case CData.CACurrentLoginMode.ServerMode:
                    if ((CData.LstServerDialModification != null) && CData.LstServerDialModification.blotherAddedNumber)
                        strOther = CData.LstServerDialModification.otherAddedNumber;
                    break;
            }
            return strOther;
        }

        /// <summary>
        /// Defaults to true. PBX mode follows CData.strRemoveZero, and server mode follows remove0
        /// when dial-mod data exists.
        /// </summary>
        private bool DMRemoveZero()
        {
            bool bremZero = true;

            switch (CData.CurrentCALoginMode)
            {
                case CData.CACurrentLoginMode.PBXMode:
                    if (!CData.strRemoveZero)
                        bremZero = false;
                    break;

                case CData.CACurrentLoginMode.ServerMode:
                    if (CData.LstServerDialModification != null)
                        bremZero = CData.LstServerDialModification.remove0;
                    break;
            }
            return bremZero;
        }

        /// <summary>
        /// Replaces a leading digit pattern using the mode's rule table and sets bIsMatchFound when
        /// any pattern is stripped. The server branch may apply several removals in sequence, and
        /// the PBX branch applies at most one row.
        /// </summary>
        private string DMModifyPhoneNumber(string strFilteredNumber)
        {
            int i;
            bool bIsNumAdded = false;

            switch (CData.CurrentCALoginMode)
            {
                case CData.CACurrentLoginMode.ServerMode:
                    if (CData.LstServerDialModification != null)
                    {
                        foreach (CDataStrucServerInfor.DialModTable dialTable in CData.LstServerDialModification.dialModTable)
                        {

                            // An entry with bladdedNumber false strips its prefix without setting
                            // bIsNumAdded, so later entries are still tested against the shortened
                            // number. Example: "00123" with entry 1 removing "00" and entry 2
                            // removing "1" and adding "81" gives "123", then "8123". The first
                            // entry that adds digits stops further changes.
                            if (dialTable.blnumberToRemove && (bIsNumAdded == false))
                            {
                                string numberToRemove = dialTable.numberToRemove;
                                if ((!string.IsNullOrEmpty(numberToRemove)) && strFilteredNumber.StartsWith(numberToRemove))
                                {
                                    // Find the number of matching characters
                                    for (i = 0; i < strFilteredNumber.Length; i++)
                                    {
                                        // StartsWith has already matched, so this loop stops when
                                        // i reaches numberToRemove.Length, making i equal to that
                                        // length. Stripping "00" from "0044..." gives i = 2.
                                        if (numberToRemove.Length <= i ||
                                            strFilteredNumber[i] != numberToRemove[i])
                                            break;
                                    }

                                    bIsMatchFound = true;
                                    // Remove leading characters equal to Match length
                                    strFilteredNumber = strFilteredNumber.Remove(0, i);
                                    if (dialTable.bladdedNumber)
                                    {
                                        strFilteredNumber = strFilteredNumber.Insert(0, dialTable.addedNumber);
                                        bIsNumAdded = true;
                                    }
                                }
                            }
                        }
                    }

                    break;


                case CData.CACurrentLoginMode.PBXMode:
                    {
                        // Rows are tested in order, and the first match both strips and inserts,
                        // which ends further changes. Example: row with "0" and "81" turns
                        // "0312345678" into "81312345678".
                        for (int j = 0; j < MAXSIZE_TELNUMMAP; j++)
                        {
                            // Rows are indexed directly, so the table must have MAXSIZE_TELNUMMAP
                            // rows. A shortfall throws, and ModifyPhoneNumber's catch logs it.
                            string numberToRemove = CData.dtblDialModification.Rows[j][1].ToString();

                            if ((numberToRemove != "") && strFilteredNumber.StartsWith(numberToRemove) &&
                                (bIsNumAdded == false))
                            {
                                // Find the number of matching characters
                                for (i = 0; i < strFilteredNumber.Length; i++)
                                {
                                    if (numberToRemove.Length <= i ||
                                           strFilteredNumber[i] != numberToRemove[i])
                                        break;
                                }

                                bIsMatchFound = true;
                                // Remove leading characters equal to Match length
                                strFilteredNumber = strFilteredNumber.Remove(0, i);
                                // Add leftover numbers with the prefix
                                strFilteredNumber = strFilteredNumber.Insert(0,
                                                              CData.dtblDialModification.Rows[j][2].ToString());
                                bIsNumAdded = true;
                            }
                        }
                        break;
                    }
            }

            bIsNumAdded = false;
            return strFilteredNumber;
        }


        
        //==============================================================//
        // Function Name: ModifyPhoneNumber(string strPhoneNumber)
        //                Modifies the Phone Number based on Dialmodifer
        //                and Dialmodifier minimum length
        // Input Parameters: string strPhoneNumber
        // Output Paramters: None
        //
        //==============================================================//
        public string ModifyPhoneNumber(string strPhoneNumber, string strAccessCode,
            bool bAddNetworkPrefix, int pbxId, ref bool bIsNonCO)
        {
            string strPrefixNum = "";

            const int TWBG_KANA = 437;
            string strProcessNum = string.Empty;
            string strModPhone = string.Empty;

            try
            {
                if (!(string.IsNullOrEmpty(strPhoneNumber)))
                {
                    // Strips all whitespace. A null or empty input leaves strProcessNum empty,
                    // which leads to the early empty return below.
                    strProcessNum = System.Text.RegularExpressions.Regex.Replace(strPhoneNumber, "\\s+", "");
                }

                // if the DBCS Letter has been entered then need to take the latter half of 
                // Every letter and join it with the other Letter using convert 
                // so that when the String is passed to the STringBuilder it makes sense
                // Byte is used to save memory and since there is nothing which we need 
                // beyond 255 in Phone Number 
                Byte[] arrByte = Encoding.GetEncoding(TWBG_KANA).GetBytes(strProcessNum);
                // The bytes produced with the numbered code page are decoded with
                // Encoding.Default. Any exception from either step goes to the catch, and the
                // method then returns the still-empty strModPhone.
                strModPhone = new string(Encoding.Default.GetChars(arrByte));

                // The shared instance keeps this flag between calls, so it must be cleared here.
                // Otherwise a match on an earlier number would suppress the DMOther prefix for
                // this one.
                bIsMatchFound = false;

                if (string.IsNullOrEmpty(strModPhone))
                    return string.Empty;

                string strDialablePhone = strModPhone;
                // Used only for the length test. It keeps '+', '(' and ')', so "(0)" counts toward
                // the length: "12(0)34" has length 7.
                strDialablePhone = System.Text.RegularExpressions.Regex.Replace(strDialablePhone, "[^0-9*+#PW()]", "");

                //CO calls (strDialablePhone.Length >= dialmodifier minimum length)
                if ((strDialablePhone.Length >= DMMinLength()) && (string.IsNullOrEmpty(strAccessCode)))
                {

                    // The CO path applies only when no access code is given and the number reaches
                    // the minimum length.
                    CData.bIsCOLine = true;

                    //Replaced the code to use configured value for Remove leading zero - So that
                    //all types of brackets could be taken out from the DN
                    if (DMRemoveZero())
                    {
                        // Remove leading "(0)" from Phone
                        strModPhone = strModPhone.Replace("(0)", "");
                    }

                    // The following statement removes any character that is not number, '*', '#', 'P' and remaining '+'.
                    strModPhone = System.Text.RegularExpressions.Regex.Replace(strModPhone, "[^0-9*+#PW]", "");

                    strModPhone = strModPhone.Replace("W", "P");

                    // Added to check the valid Phone number
                    if (strModPhone.Equals(string.Empty))
                    {
                        return strModPhone;
                    }

                    // Runs after '+' has been kept, so a rule pattern starting with '+' can match
                    // here; '+' is removed only afterwards.
                    strModPhone = DMModifyPhoneNumber(strModPhone);

                    // With no rule matched, the whole number gets the configured other prefix
                    // instead.
                    if (!bIsMatchFound)
                    {
                        // If match is not found then
                        // add the whole or leftover numbers with the Other replace prefix
                        strModPhone = strModPhone.Insert(0, DMOther());
                    }

                    // Remove the '+' character if it is there
                    strModPhone = strModPhone.Replace("+", "");

                    // Always prepends feature 2's digits on the CO path. Worked example (PBX mode,
                    // minimum 7, zero removal on, no rule match, other "00", feature 2 "9"):
                    // "+44(0)2079460000" becomes "+442079460000", then "00+442079460000", then
                    // "00442079460000", then "900442079460000".
                    strPrefixNum = GetPrefixNumber(strModPhone);
                    strModPhone = strModPhone.Insert(0, strPrefixNum);

                }
                //Non-CO calls
                else
                {
                    // Only ever set to true, so the caller must initialise it to false before the
                    // call.
                    bIsNonCO = true;

                    //Not the CO Line so, clear the earlier setting value
                    CData.bIsCOLine = false;

                    // Unlike the CO path, FilterPhoneNumber drops '+' and brackets, and no "(0)"
                    // removal or rule table is applied.
                    string strNonCOLineCall = FilterPhoneNumber(strModPhone);

                    //accesscode is not empty then ignore other prefixes and add only the access code
                    if (!string.IsNullOrEmpty(strAccessCode))
                    {
                        // An access code skips the network prefix logic entirely. For example,
                        // feature 4 "7", access code "12" and number "345" give "712345".
                        strNonCOLineCall = GetFeatureNum(4) + strAccessCode + strNonCOLineCall;
                        return strNonCOLineCall;
                    }

                    if (bAddNetworkPrefix)
                    {
                        // The network prefix is added only for a PBX whose id exceeds this
                        // client's own, while another server is up and the client is in server
                        // mode. An empty code from GetPBXAccessCode leaves the number unchanged.
                        if ((pbxId > CData.iOwnServerAscId) && IsNetworkLogin()
                            && (CData.CurrentCALoginMode == CData.CACurrentLoginMode.ServerMode))
                        {
                            var accesscode = GetPBXAccessCode(pbxId);
                            if (!string.IsNullOrEmpty(accesscode))
                            {
                                strPrefixNum = GetFeatureNum(4);
                                strPrefixNum += accesscode;
                                strNonCOLineCall = strPrefixNum + strNonCOLineCall;
                            }
                        }
                    }

                    return strNonCOLineCall;
                }
            }
            catch (System.Exception excep)
            {
                // After logging, execution falls through to the final return with whatever
                // strModPhone held when the exception occurred.
                LoggerIF.CErrorLog.writeError("[" + "CDialModifier - ModifyPhoneNumber" + "] " + excep.Message);
            }

            // Reached after the CO path, which returns its rewritten number here, or after an
            // exception.
            return strModPhone;
        }

        
        //Function to check whether the user is logged to Network-mode - TriStar 4.2, Phase 3B
        public bool IsNetworkLogin()
        {
            // True as soon as any server other than this client's own (iOwnServerAscId) reports
            // status UP; a null or empty list gives false.
            bool Result = false;
            if (CData.g_lstOtherCAServersInfoList != null)
            {
                foreach (ClientEngine.DataStructure.CDataStrucServerInfor.OtherCAServersInfo
                    OtherInfo in CData.g_lstOtherCAServersInfoList)
                {
                    if (OtherInfo.AscId != CData.iOwnServerAscId &&
                        OtherInfo.Status == ClientEngine.DataStructure.CDataStrucServerInfor.NetworkStatus.UP)
                    {
                        Result = true;
                        break;
                    }
                }
            }

            return Result;
        }

        public string GetPBXAccessCode(int ascId)
        {
            var featurecode = string.Empty;
            if (CData.g_lstOtherCAServersInfoList == null)
            {
                return featurecode;
            }

            // Use the access code configured for the other PBX
            var pbx = CData.g_lstOtherCAServersInfoList.Find(sev => sev.AscId == ascId);
            if (pbx != null && pbx.bCAServerFeatureNo)
            {
                if (pbx.CAServerIPAddress != CData.g_lstOtherCAServersInfoList[0].CAServerIPAddress
                    || pbx.CAServerPortNo != CData.g_lstOtherCAServersInfoList[0].CAServerPortNo)
                {
                    featurecode = pbx.CAServerFeatureNo;
                }
            }
            return featurecode;
        }
         
        
        #endregion
    }
}

namespace GlobalData
{
    namespace DataStructure
    {
        // Node used by a singly linked list.

        internal class SingleLinkNode<T>
        {
            // A reference to the next node, null if last node.
            public SingleLinkNode<T> Next;

            // The data or content of this node
            public T Item;
        }    
    }
}


namespace GlobalData.DataStructure
{
    ///<summary>
    /// Implements a <c>CAS (Compare-And-Swap)</c> method, if the value changed then not update.
    /// </summary>

    public static class SyncMethods
    {
        // Performs a CAS on a location reference
        // Parameters: T location - the location to be changed
        // T comparand - the test value
        // T newValue - the new value
        // return true is operation is successful, otherwise false.

        public static bool CAS<T>(ref T location, T comparand, T newValue) where T : class
        {
            // CompareExchange returns the value found in location before the call. With T
            // constrained to class, == compares references, so success means location held exactly
            // comparand and now holds newValue. Example: location and comparand both referencing A
            // gives true and stores B; location holding C gives false and leaves C.
            return comparand == System.Threading.Interlocked.CompareExchange(ref location, newValue, comparand);
        }

    }
}
