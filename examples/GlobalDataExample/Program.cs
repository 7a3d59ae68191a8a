/*
 * Runs every number given on the command line through CGlobalDialModifier twice: first with a
 * PBX-mode dial modification held in CData, then with a server-mode one. Each result prints with
 * whether it was classed as a CO number. It then fills CData.KeyMappingData from two hand-built
 * key tables and lists what GetKeyMappings returns. The dial modifier gets the same arguments in
 * both passes, so only the CData state set before each pass tells them apart.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ClientEngine.DataStructure;
using GlobalData;
using GlobalData.DataStructure;

namespace GlobalDataExample
{
    /// <summary>
    /// ./build.sh example GlobalData number...
    /// modifies each number with a PBX-mode dial modification table, then with a server-mode one,
    /// and prints a small key mapping table in the order GetKeyMappings gives
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // At least one number is required; otherwise the exit code is 2.
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: GlobalDataExample number...");
                return 2;
            }

            // feature 2 selects an outside line
            CData.lstFeatureList = new List<CDataStructGetListMember.FeatureList>
            {
                new CDataStructGetListMember.FeatureList { featureNo = 2, featureDigits = "9" }
            };

            // PBX mode: numbers of 7 digits or more are CO numbers, "(0)" is removed, no other prefix
            CData.CurrentCALoginMode = CData.CACurrentLoginMode.PBXMode;
            CData.iDMMinLength = 7;
            CData.strRemoveZero = true;
            CData.strDMOther = "";
            // PBX mode keeps its rules in a DataTable whose columns are No (an int),
            // NumberToRemove and AddedNumber.
            CData.dtblDialModification = new DataTable();
            CData.dtblDialModification.Columns.Add("No", typeof(int));
            CData.dtblDialModification.Columns.Add("NumberToRemove");
            CData.dtblDialModification.Columns.Add("AddedNumber");
            // Each row pairs a leading part to remove with the digits added in its place. For
            // example, "+44" is replaced by "0".
            string[,] pbxRows = { { "+4420", "" }, { "+44", "0" }, { "+", "00" } };
            // The table always gets 10 rows. For i from 3 to 9 there is no sample row, so rows No
            // 4 to 10 hold empty strings in both columns.
            for (int i = 0; i < 10; i++)
            {
                bool bFilled = i < pbxRows.GetLength(0);
                CData.dtblDialModification.Rows.Add(i + 1, bFilled ? pbxRows[i, 0] : "", bFilled ? pbxRows[i, 1] : "");
            }
            // The mode is switched before each pass, so the same numbers come out under PBX-mode
            // rules here and under server-mode rules below.
            PrintNumbers("PBX mode", args);

            // server mode: numbers of 5 digits or more are CO numbers, "(0)" is kept, other prefix "0"
            CData.CurrentCALoginMode = CData.CACurrentLoginMode.ServerMode;
            // Server mode reads its rules from this object instead of the DataTable. Each value is
            // paired with a flag, which is set true for every field used here.
            CData.LstServerDialModification = new CDataStrucServerInfor.ServerDialMod
            {
                minimumDigits = 5,
                remove0 = false,
                blotherAddedNumber = true,
                otherAddedNumber = "0",
                dialModTable = new List<CDataStrucServerInfor.DialModTable>
                {
                    new CDataStrucServerInfor.DialModTable { blnumberToRemove = true, numberToRemove = "+44", bladdedNumber = true, addedNumber = "0" },
                    new CDataStrucServerInfor.DialModTable { blnumberToRemove = true, numberToRemove = "+", bladdedNumber = true, addedNumber = "00" }
                }
            };
            PrintNumbers("server mode", args);

            // key mappings as read from the settings: version 1 rows and version 2 rows
            DataTable dtV1 = KeyTable(new[] { "Hold", "Ctrl+H" }, new[] { "Answer", "F2" }, new[] { "Release", "F3" },
                new[] { "Move to Dial Box", "F1" }, new[] { "Transfer", "F4" });
            DataTable dtV2 = KeyTable(new[] { "Start Chat", "Ctrl+T" }, new[] { "Group Conference", "Ctrl+G" });
            // Version 1 rows have five keys and version 2 rows have two. Both tables are handed
            // over in one call, and the printout follows the order GetKeyMappings returns.
            CData.KeyMappingData.PopulateTable(dtV1, dtV2);
            Console.WriteLine("key mappings:");
            foreach (clsKeyMapping info in CData.KeyMappingData.GetKeyMappings())
            {
                Console.WriteLine("  " + info.KeyName + " = " + info.AssignKey);
            }

            return 0;
        }

        private static void PrintNumbers(string strMode, string[] numbers)
        {
            Console.WriteLine(strMode + ":");
            foreach (string number in numbers)
            {
                // The flag is reset for each number before going in by ref, so one number's result
                // cannot carry over to the next.
                bool bIsNonCO = false;
                // Every number is modified against the own server's association ID held in CData.
                string strModified = CGlobalDialModifier.GetInstance().ModifyPhoneNumber(number, "", true, CData.iOwnServerAscId, ref bIsNonCO);
                Console.WriteLine("  " + number + " => " + strModified + (bIsNonCO ? " (non-CO)" : " (CO)"));
            }
        }

        private static DataTable KeyTable(params string[][] rows)
        {
            DataTable dt = new DataTable();
            // The column names come from clsKeyMapping.COL, so the table has the shape that
            // PopulateTable reads.
            dt.Columns.Add(clsKeyMapping.COL.ID, typeof(int));
            dt.Columns.Add(clsKeyMapping.COL.KEYNAME);
            dt.Columns.Add(clsKeyMapping.COL.ASSIGNEDKEY);
            dt.Columns.Add(clsKeyMapping.COL.KEYID);
            foreach (string[] row in rows)
            {
                // IDs run 1, 2, 3 in row order, and the key text fills both ASSIGNEDKEY and KEYID.
                // For example, the first version 1 row becomes 1, "Hold", "Ctrl+H", "Ctrl+H".
                dt.Rows.Add(dt.Rows.Count + 1, row[0], row[1], row[1]);
            }

            return dt;
        }
    }
}
