/*
 * Unit tests pin the behaviour of PubBase's text helpers, the generic tree and doubly linked list,
 * and CIRConfig's saved logins and open documents. The PubBase helpers covered are field
 * extraction, separator search, list membership, timestamp parsing and XML text replacement. Each
 * test builds its input inline and checks exact values, so they fix one-based field numbering,
 * null for a field past the end, and the order in which containers list their items. The config
 * test rewrites CIRConfig.xml beside the test binary and writes any earlier copy back afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CIRPub;
using Xunit;

namespace CIR.Tests
{
    public class CIRPubTests
    {
        /// <summary>
        /// These are three distinct multi-character separators for the nested packing. In the 1201
        /// sample, C1 ends a flow record, C2 splits a flow's XML from its module list and closes
        /// that list, and C3 ends each module entry.
        /// </summary>
        private const string C1 = "0B57E56505C1";
        private const string C2 = "0B57E56505C2";
        private const string C3 = "0B57E56505C3";

        [Fact]
        public void GetValueCountsFieldsFromOneAndStopsAtTheLastRealField()
        {
            // A reply record as the local packers write it: each field ends with a separator.
            string rec = "0|ok||end|";
            // Fields count from 1, and field 3 is the empty text between two adjacent separators.
            Assert.Equal("0", PubBase.base_GetValue(rec, '|', 1));
            Assert.Equal("", PubBase.base_GetValue(rec, '|', 3));
            Assert.Equal("end", PubBase.base_GetValue(rec, '|', 4));
            // The trailing separator does not open a fifth field, so this returns null rather than
            // "". An empty field and an absent one therefore differ.
            Assert.Null(PubBase.base_GetValue(rec, '|', 5));
            // Without a trailing separator, the text after the last separator still counts as a
            // field.
            Assert.Equal("last", PubBase.base_GetValue("a|last", '|', 2));
            // Empty input has no field 1 and gives null.
            Assert.Null(PubBase.base_GetValue("", '|', 1));

            // 1201 packing: flowXML C2 {mod C4 text C4 C3}* C2 C1, here two flows, the second
            // without modules.
            string s = "<f1/>" + C2 + "m1" + C3 + "m2" + C3 + C2 + C1 + "<f2/>" + C2 + C2 + C1;
            // Field 1 by C1 is the first flow record, and field 1 of that by C2 is its XML.
            Assert.Equal("<f1/>", PubBase.base_GetValue(PubBase.base_GetValue(s, C1, 1), C2, 1));
            // Field 2 by C2 is the module list "m1" C3 "m2" C3.
            string codes = PubBase.base_GetValue(PubBase.base_GetValue(s, C1, 1), C2, 2);
            Assert.Equal("m2", PubBase.base_GetValue(codes, C3, 2));
            // The C3 after "m2" only ends the list, so there is no third module.
            Assert.Null(PubBase.base_GetValue(codes, C3, 3));
            // The second flow has two C2 with nothing between them, so its module list is empty
            // and even field 1 of it is null. A loop over C3 fields of that list therefore yields
            // nothing.
            Assert.Null(PubBase.base_GetValue(PubBase.base_GetValue(PubBase.base_GetValue(s, C1, 2), C2, 2), C3, 1));
            // There are only two flow records, so a third C1 field is null.
            Assert.Null(PubBase.base_GetValue(s, C1, 3));
        }

        [Fact]
        public void CharPosListsTimesAndXmlTextFollowTheirCallers()
        {
            // The second '|' in "0|a|b" is at 0-based index 3. "0|a" has only one '|', so the
            // result is -1.
            Assert.Equal(3, PubBase.base_GetCharPos("0|a|b", '|', 2));
            Assert.Equal(-1, PubBase.base_GetCharPos("0|a", '|', 2));
            // All three commas count, the trailing one included.
            Assert.Equal(3, PubBase.base_CountOfStr("1,12,3,", ","));
            // 0 means the id is an item of the list; "1" is not an item of "11,2,".
            Assert.Equal(0, PubBase.base_StrStrings("11,2,", "2"));
            // Only a nonzero result is required on a miss. "1" occurs inside "11" as text but is
            // not an item.
            Assert.NotEqual(0, PubBase.base_StrStrings("11,2,", "1"));

            DateTime d = new DateTime(2000, 1, 1);
            // On success the parsed yyyyMMddHHmmss value is written through the ref argument.
            Assert.True(PubBase.base_GetSvrDateTime("20261213142530", ref d));
            Assert.Equal(new DateTime(2026, 12, 13, 14, 25, 30), d);
            // Empty text fails and leaves d unchanged, as the next check shows.
            Assert.False(PubBase.base_GetSvrDateTime("", ref d));
            Assert.Equal(new DateTime(2026, 12, 13, 14, 25, 30), d);

            // 2750 gives an imported flow its new ids; an empty element gets the text too.
            string xml = "<def-flow><appidx>5</appidx><appid>1</appid>\n <flowid/></def-flow>";
            // Only elements named exactly appid and flowid change, so appidx keeps 5. The
            // self-closing flowid becomes an open and close pair around "7".
            xml = PubBase.base_ReplaceXML(PubBase.base_ReplaceXML(xml, "appid", "3"), "flowid", "7");
            Assert.Equal("<def-flow><appidx>5</appidx><appid>3</appid>\n <flowid>7</flowid></def-flow>", xml);
        }

        [Fact]
        public void TreeListAddsUnderParentsAndListsDepthFirstWithoutTheRoot()
        {
            CTreeList<string> tree = new CTreeList<string>();
            // A null parent makes the root, whose data is null and which ToList leaves out.
            CTreeListNode<string> root = tree.Add(null, null);
            CTreeListNode<string> a = tree.Add(root, "a");
            tree.Add(root, "b");
            CTreeListNode<string> a1 = tree.Add(a, "a1");

            Assert.Same(root, tree.Root);
            Assert.Same(a, a1.Parent);
            // The listing is depth first in insertion order: a's child a1 comes before a's sibling
            // b.
            Assert.Equal(new List<string> { "a", "a1", "b" }, tree.ToList());
            // FindNode matches on node data and returns the node, or null when no node holds that
            // data.
            Assert.Same(a1, tree.FindNode("a1"));
            Assert.Null(tree.FindNode("x"));

            tree.Clear();
            Assert.Empty(tree.ToList());
            // After Clear, a null parent again makes a new parentless root.
            Assert.Null(tree.Add(null, "r").Parent);
        }

        [Fact]
        public void DublistKeepsOrderAndRemovFromDropsTheForwardPart()
        {
            Dublist<string> list = new Dublist<string>();
            list.AddTail("b");
            list.AddHead("a");
            list.AddTail("d");
            // InsertAfter takes a node, so "c" lands between "b" and "d", giving a b c d.
            list.InsertAfter(list.GetNodeByData("b"), "c");
            Assert.Equal(4, list.count);
            // Index is 0-based by data and gives -1 when the data is absent.
            Assert.Equal(2, list.Index("c"));
            Assert.Equal(-1, list.Index("x"));
            Assert.Null(list.IndexOf(-1));
            // IndexOf(2) is the "c" node, and its prev link set by InsertAfter points at "b".
            Assert.Equal("b", list.IndexOf(2).prev.data);

            // Browser history at "a" with "b", "c", "d" ahead: a new page replaces them.
            list.RemovFrom(list.head.next);
            // RemovFrom drops the given node and everything after it and resets tail, so AddTail
            // appends right after "a".
            list.AddTail("e");
            Assert.Equal(2, list.count);
            Assert.Equal("a", list.tail.prev.data);
            Assert.Equal("e", list.head.next.data);
            // The tail has no next link, so none of the removed nodes stays reachable from the
            // list.
            Assert.Null(list.tail.next);
        }

        [Fact]
        public void ConfigKeepsSavedLoginsAndOpenDocumentsForANewInstance()
        {
            // Any file already there is saved and restored in the finally block.
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CIRConfig.xml");
            string saved = File.Exists(file) ? File.ReadAllText(file) : null;
            try
            {
                // Starting with no file makes the first CreateLoginConfig create it.
                File.Delete(file);
                CIRConfig.CreateLoginConfig("admin", "127.0.0.1", "9000", "Remote");
                // The repeated call adds nothing, and a new port for the same user is added to
                // that user's address list instead of a second user.
                CIRConfig.CreateLoginConfig("admin", "127.0.0.1", "9000", "Remote");
                CIRConfig.CreateLoginConfig("admin", "127.0.0.1", "9001", "Remote");
                CIRConfig.CreateOptionConfig("admin", new List<CIROprationInfo>
                {
                    new CIROprationInfo { ModuleUrl = "DEMO--demoflow--main", IsShowView = true, IsSelected = true }
                });

                // A new CIRConfig reads back what the static calls wrote.
                List<CIRLoginUserInfo> users = new CIRConfig().GetUserList();
                Assert.Single(users);
                Assert.Equal("admin", users[0].UserName);
                // Addresses are stored as ip:port in the order added, with the duplicate left out.
                Assert.Equal(new List<string> { "127.0.0.1:9000", "127.0.0.1:9001" }, users[0].IpList);

                List<CIROprationInfo> docs = CIRConfig.GetOptionConfig("admin");
                Assert.Single(docs);
                Assert.Equal("DEMO--demoflow--main", docs[0].ModuleUrl);
                // IsVariable was never set and reads back false.
                Assert.True(docs[0].IsSelected && docs[0].IsShowView && !docs[0].IsVariable);
                // A user with no saved documents gets an empty list, not null.
                Assert.Empty(CIRConfig.GetOptionConfig("other"));
            }
            finally
            {
                File.Delete(file);
                if (saved != null)
                {
                    File.WriteAllText(file, saved);
                }
            }
        }
    }
}
