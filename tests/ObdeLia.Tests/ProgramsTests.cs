/*
 * Exercises remote commands (S2F41, S2F49), process programs (S7) and recipes (S15) over two
 * linked devices, EQ10 and EQ11. ProgramLinks starts both ends, registers EQ11 for the primaries
 * the tests send raw, and routes each one to whatever OnRecv holds, keeping any exception in
 * Fault. Send-side tests call the library's send classes from EQ10 and check the reply objects,
 * the callbacks and the engine log. Receive-side tests build bodies with Body, install an Answer
 * through Request, then check the decoded objects and the reply body Reply pulls from the log.
 * Several tests store, rename or delete entries in tables the whole class shares.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using ObdeLia;
using Xunit;
using HSMS = SsDotNet35.SsDotNet35;

namespace ObdeLia.Tests
{
    /// <summary>
    /// Two links set up back to back for the whole class: EQ10 sends (its config holds the other
    /// end's process programs, formatted process programs, recipes and remote commands), EQ11
    /// receives the primaries EQ10 sends raw and answers them from its poll thread.
    /// </summary>
    public class ProgramLinks : IDisposable
    {
        /// <summary>
        /// The message is passed by ref so an answer can hand it straight to the library's decode
        /// methods, which take it by ref.
        /// </summary>
        public delegate void Answer(uint trid, ref DSHMSG m);
        public readonly PrilavelEquipment Eq, Peer;
        /// <summary>
        /// A test thread writes this while the poll callback reads it, so it is declared volatile.
        /// A null value makes the invoke throw, and that exception ends up in Fault.
        /// </summary>
        public volatile Answer OnRecv;
        /// <summary>
        /// Request asserts this is null after every request. It is never cleared here, so once an
        /// answer throws, every later request in the class fails as well.
        /// </summary>
        public Exception Fault;

        public ProgramLinks(EngineFixture gem)
        {
            // The config seeds EQ10's tables with process programs P1 and P2, formatted program F1
            // with two command codes, recipe R1 with parameters TEMP and TIME, and remote commands
            // START (LOTID, PPID, SLOTS) and STOP.
            Eq = new PrilavelEquipment(10, gem.Config("programs10.cfg", "DEVICE 10", "PEER 11",
                "PP P1 G0 X0", "PP P2 G0 Y0", "FPP F1 M100 1.0", "CCODE MOVE X 10", "CCODE HEAT 350",
                "RCP R1 recipe one body", "RCPPARA TEMP 350", "RCPPARA TIME 60",
                "RCMD START LOTID PPID SLOTS", "RCMD STOP"), 0);
            Peer = new PrilavelEquipment(11, gem.Config("programs11.cfg", "DEVICE 11", "PEER 10", "PP Q1 A", "PP Q2 B"), 0);
            foreach (var eq in new[] { Eq, Peer }) {
                Assert.Equal(0, eq.start(""));
                Assert.Equal(0, eq.enable((id, st, u) => 0, 0));
            }
            // Each value packs the stream in the high byte and the function in the low byte. For
            // example 0x229 >> 8 = 2 and 0x229 & 0xff = 0x29 = 41, giving S2F41; 0xf11 gives
            // S15F17.
            foreach (int sf in new[] { 0x229, 0x231, 0x701, 0x703, 0x705, 0x717, 0x71b, 0xf03, 0xf05, 0xf0d, 0xf11 })
                Assert.Equal(0, Peer.set_pri_msg(sf >> 8, sf & 0xff));
            Peer.start_poll((int id, uint trid, ref DSHMSG m) => {
                // Catching here keeps an exception thrown by an answer inside the poll callback;
                // Request reports it through Fault instead.
                try { OnRecv(trid, ref m); } catch (Exception e) { Fault = e; }
            });
        }

        public void Dispose()
        {
            Peer.stop_poll();
        }
    }

    /// <summary>A SECS-II body written item by item with the HSMS driver.</summary>
    sealed class Body
    {
        /// <summary>
        /// The message is a public field so the HSMS and library calls can take it by ref.
        /// </summary>
        public DSHMSG M;
        /// <summary>
        /// Allocates a 4096-byte unmanaged buffer. Request frees it after sending; the responses
        /// built inside answers are not freed here.
        /// </summary>
        public Body(int s, int f, int wbit = 1) { M = new DSHMSG { stream = s, function = f, wbit = wbit, buffer = Marshal.AllocHGlobal(4096) }; }
        /// <summary>
        /// A list header is format 0 with no data; n is its element count.
        /// </summary>
        public Body L(int n) { HSMS.D_PutItem(ref M, 0, IntPtr.Zero, n); return this; }
        /// <summary>
        /// Format 16 is the ASCII code that JobsTests calls A, written with the string's length as
        /// the item count.
        /// </summary>
        public Body A(string s) { HSMS.D_PutItem(ref M, 16, s, s.Length); return this; }
        /// <summary>
        /// Writes one numeric item. v is the by-value parameter, so the ref points at this method's
        /// copy.
        /// </summary>
        public Body N(int fmt, int v) { HSMS.D_PutItem(ref M, fmt, ref v, 1); return this; }
    }

    [Collection("gem")]
    public class ProgramsTests : IClassFixture<ProgramLinks>
    {
        readonly EngineFixture gem;
        readonly ProgramLinks link;
        public ProgramsTests(EngineFixture gem, ProgramLinks link) { this.gem = gem; this.link = link; }

        /// <summary>EQ10 sends the primary; EQ11 gets it and answers it with answer.</summary>
        void Request(Body b, ProgramLinks.Answer answer)
        {
            // The answer is set before sending so the poll callback already sees it when the
            // primary arrives.
            link.OnRecv = answer;
            var r = new DSHMSG();
            // Sends from device 10 and blocks until the reply arrives; only the log copy of the
            // reply is checked, through Reply.
            Assert.Equal(0, PrilavelEquipment.send_request_wait(10, ref b.M, ref r));
            PrilavelEquipment.prilavel_free_msg(ref r);
            Marshal.FreeHGlobal(b.M.buffer);
            Assert.Null(link.Fault);
        }

        /// <summary>The body of the last reply of that stream/function EQ10 received, as logged.</summary>
        string Reply(string sf) => Regex.Matches(gem.Log(), $@"EQ10 recv {sf} trid \d+ (.*)").Cast<Match>().Last().Groups[1].Value;

        static string Str(IntPtr p) => Marshal.PtrToStringAnsi(p);

        [Fact]
        public void RemoteCommandIsSentAndAnswered()
        {
            var cmd = new PrilavelRCmd(10, "START");
            cmd.add_para("LOTID", "L1");
            cmd.add_para("PPID", "P1");
            // SLOTS is a list parameter announced with two entries; add_sub_para(2, ...) fills the
            // third parameter, SLOTS, with "1" and "2".
            cmd.add_para("SLOTS", prilavel_define.U_LIST, 2, IntPtr.Zero);
            cmd.add_sub_para(2, "1");
            cmd.add_sub_para(2, "2");
            var send = new PrilavelS2F41Send(10, ref cmd);
            var rsp = new PrilavelRCmdRsp();
            int status = -1, hcack = -1;
            uint up = 0;
            // The callback gets the transfer status, the reply's hcack and the user value 7 given
            // as send's last argument.
            Assert.Equal(0, send.send(ref rsp, (int id, int st, ref PrilavelRCmdRsp r, uint u) => { status = st; hcack = r.hcack; up = u; return 0; }, 7));
            Assert.Equal((0, 0, 7u), (status, hcack, up));
            Assert.Contains("EQ10 send S2F41 RCMD \"START\" 3 params LOTID=\"L1\" PPID=\"P1\" SLOTS=[2] -> HCACK 0", gem.Log());

            // START is configured with only LOTID, PPID and SLOTS, so the extra SPEED makes the
            // reply hcack 3 with one parameter ack of 1 for SPEED.
            cmd.add_para("SPEED", "9");
            // The send object works from the command it was given at set_info or construction
            // time, so it is passed in again after the change.
            send.set_info(ref cmd);
            Assert.Equal(0, send.send_wait(ref rsp));
            Assert.Equal((3, 1, "SPEED", 1), (rsp.hcack, rsp.count, rsp.list[0].cp_name, rsp.list[0].cp_ack));

            send.set_info(ref cmd);
            // JUMP isn't a configured command, so the reply is hcack 1 with no parameter acks.
            send.cmd_info.cmd = "JUMP";
            Assert.Equal(0, send.send_wait(ref rsp));
            Assert.Equal((1, 0), (rsp.hcack, rsp.count));
        }

        [Fact]
        public void ReceivedRemoteCommandIsDecodedAndAnswered()
        {
            var cmd = new PrilavelRCmd(11);
            var used = new PrilavelRCmd(11);
            used.add_para("OLD", "x");
            int rc = -1, again = -1;
            // The body is L2: the command STOP and an L2 of parameters. LOTID = L9 is a plain
            // value, and SLOTS is an L2 of U4 3 and 4 (44 is the U4 code in JobsTests).
            Request(new Body(2, 41).L(2).A("STOP").L(2).L(2).A("LOTID").A("L9").L(2).A("SLOTS").L(2).N(44, 3).N(44, 4),
                (uint trid, ref DSHMSG m) => {
                    // The same message is decoded twice. The second decode goes into an object
                    // that already holds OLD, which the last assertion checks.
                    rc = cmd.decode(ref m);
                    again = used.decode(ref m);
                    // wbit 0 marks this as a reply. The body L2 <B 0> <L0> is what Reply("S2F42")
                    // returns.
                    var b = new Body(2, 42, 0).L(2).N(8, 0).L(0);
                    // The transaction id ties this reply to the primary that send_request_wait is
                    // waiting on.
                    PrilavelEquipment.send_response(11, trid, ref b.M);
                });
            Assert.Equal((0, "STOP", 2), (rc, cmd.cmd, cmd.count));
            Assert.Equal(("LOTID", "L9"), (cmd.list[0].name, Str(cmd.list[0].value)));
            // A list parameter is decoded with format U_LIST, and its values go to sub_list at the
            // same index as the parameter.
            Assert.Equal(("SLOTS", prilavel_define.U_LIST, 2), (cmd.list[1].name, cmd.list[1].format, cmd.sub_list[1].count));
            Assert.Equal(4, Marshal.ReadInt32(cmd.sub_list[1].list[1].value));
            Assert.Equal("<L2 <B 0> <L0>>", Reply("S2F42"));
            // decode replaces the parameters an object already holds.
            Assert.Equal((0, 2, "LOTID", "SLOTS", 2), (again, used.count, used.list[0].name, used.list[1].name, used.sub_list[1].count));
        }

        [Fact]
        public void EnhancedRemoteCommandIsSentAndAnswered()
        {
            var cmd = new PrilavelERCmd(10, "OBJ1", "START");
            cmd.add_para("LOTID", "L1");
            // Format 0 with a count of 2 makes a list parameter, which add_sub_para(1, ...) fills
            // as the second parameter.
            cmd.add_para("SLOTS", 0, 2, IntPtr.Zero);
            cmd.add_sub_para(1, "1");
            cmd.add_sub_para(1, "2");
            cmd.add_para("MODE", "FAST");
            cmd.add_para("PPID", 0, 2, IntPtr.Zero);
            // set_multi(3) turns the fourth parameter, PPID, into a nested list; add_multi_para(3,
            // ...) fills it with LOTID = L2 and SPEED = 9.
            Assert.Equal(0, cmd.set_multi(3));
            cmd.add_multi_para(3, "LOTID", "L2");
            cmd.add_multi_para(3, "SPEED", "9");
            var send = new PrilavelS2F49Send(10, ref cmd);
            var rsp = new PrilavelRCmdRsp();
            int status = -1;
            Assert.Equal(0, send.send(ref rsp, (int id, int st, ref PrilavelRCmdRsp r, uint u) => { status = st; return 0; }, 0));
            // MODE and the nested SPEED are names START doesn't take.
            Assert.Equal((0, 3, 2), (status, rsp.hcack, rsp.count));
            Assert.Equal(new[] { ("MODE", 1), ("SPEED", 1) }, rsp.list.Take(2).Select(a => (a.cp_name, a.cp_ack)));
            // The log counts only the four top-level parameters, not the nested ones.
            Assert.Contains("EQ10 send S2F49 OBJSPEC \"OBJ1\" RCMD \"START\" 4 params LOTID SLOTS MODE PPID -> HCACK 3", gem.Log());

            var stop = new PrilavelERCmd(10, "OBJ1", "STOP");
            send.set_info(ref stop);
            // STOP with no parameters is accepted: hcack 0 and no parameter acks.
            Assert.Equal(0, send.send_wait(ref rsp));
            Assert.Equal((0, 0), (rsp.hcack, rsp.count));
        }

        [Fact]
        public void ReceivedEnhancedRemoteCommandIsDecodedAndAnswered()
        {
            var cmd = new PrilavelERCmd(11);
            int rc = -1;
            // The S2F49 body is L4: U4 1, the object spec, the command, and an L3 of parameters.
            // LOTID is plain, SLOTS is a list of U4 5 and 6, and RECIPE nests two name/value
            // pairs.
            Request(new Body(2, 49).L(4).N(44, 1).A("OBJ2").A("PAUSE").L(3)
                    .L(2).A("LOTID").A("L7")
                    .L(2).A("SLOTS").L(2).N(44, 5).N(44, 6)
                    .L(2).A("RECIPE").L(2).L(2).A("NAME").A("R1").L(2).A("STEP").N(44, 2),
                (uint trid, ref DSHMSG m) => {
                    rc = cmd.decode(ref m);
                    var rsp = new PrilavelRCmdRsp { hcack = 3 };
                    rsp.add_ack("STEP", 2);
                    new PrilavelS2F50Response(11).response(trid, ref rsp);
                });
            Assert.Equal((0, "OBJ2", "PAUSE", 3), (rc, cmd.objspec, cmd.cmd, cmd.count));
            // list[i].para_list[0] holds the name and value of parameter i. Values of list
            // parameters sit in sub_list and nested pairs in mlist, both indexed by parameter
            // position.
            Assert.Equal(("LOTID", "L7"), (cmd.list[0].para_list[0].name, Str(cmd.list[0].para_list[0].value)));
            Assert.Equal((2, 6), (cmd.sub_list[1].count, Marshal.ReadInt32(cmd.sub_list[1].data_list[1].value)));
            Assert.Equal((1, 2, "STEP"), (cmd.list[2].multi_flag, cmd.mlist[2].count, cmd.mlist[2].para_list[1].name));
            // The answer's hcack 3 and its one ack (STEP, 2) appear in the logged S2F50 body.
            Assert.Equal("<L2 <B 3> <L1 <L2 <A \"STEP\"> <B 2>>>>", Reply("S2F50"));

            // A parameter without values isn't kept; the list and nested parameters after it go to their own entries.
            Request(new Body(2, 49).L(4).N(44, 2).A("OBJ2").A("PAUSE").L(3)
                    .L(2).A("EMPTY").L(0)
                    .L(2).A("SLOTS").L(2).N(44, 5).N(44, 6)
                    .L(2).A("RECIPE").L(2).L(2).A("NAME").A("R1").L(2).A("STEP").N(44, 2),
                (uint trid, ref DSHMSG m) => {
                    rc = cmd.decode(ref m);
                    var rsp = new PrilavelRCmdRsp();
                    new PrilavelS2F50Response(11).response(trid, ref rsp);
                });
            // The count drops from 3 to 2, so SLOTS moves to index 0 and RECIPE to index 1.
            Assert.Equal((0, 2, "SLOTS", 2), (rc, cmd.count, cmd.list[0].para_list[0].name, cmd.sub_list[0].count));
            Assert.Equal((1, 2, "STEP"), (cmd.list[1].multi_flag, cmd.mlist[1].count, cmd.mlist[1].para_list[1].name));
        }

        [Fact]
        public void ProcessProgramsAreKeptAndTransferred()
        {
            var pp = new ProcessProgramInfo(10, "PA");
            pp.set_ppbody("G1 X10");
            // Stores PA in EQ10's process-program table; the Load below reads it back by id.
            Assert.Equal(0, pp.Save());
            var back = new ProcessProgramInfo(10);
            Assert.Equal(0, back.Load("PA"));
            Assert.Equal(("G1 X10", true), (back.ppbody, back.valid));
            // The count is captured here so the S7F3 step can check that PB was added.
            int count = back.get_id_count();

            var s7f1 = new PrilavelS7F1Send(10);
            int g = -1, cb = -1;
            // The grant comes back as 1 for PA at length 6, while the callback below gets 0 for PB
            // at length 100.
            Assert.Equal(0, s7f1.send_wait("PA", 6, ref g));
            Assert.Equal(1, g);
            Assert.Equal(0, s7f1.send("PB", 100, ref g, (int id, int st, ref int a, uint u) => { cb = a; return 0; }, 0));
            Assert.Equal(0, cb);
            Assert.Contains("EQ10 send S7F1 PPID \"PB\" LENGTH 100 -> PPGNT 0", gem.Log());

            var pb = new ProcessProgramInfo(10, "PB");
            pb.set_ppbody("M30 END");
            int ack = -1;
            // The callback sums ack and status, so 0 means both were 0.
            Assert.Equal(0, new PrilavelS7F3Send(10, ref pb).Send(ref ack, (int id, int st, ref int a, uint u) => { cb = a + st; return 0; }, 0));
            Assert.Equal(0, cb);
            // "M30 END" is 7 characters, which the log reports as 7 bytes.
            Assert.Contains("EQ10 send S7F3 PPID \"PB\" 7 bytes -> ACKC7 0", gem.Log());
            // After the S7F3 above, PB is now counted in the table that back reads.
            Assert.Equal(count + 1, back.get_id_count());

            var got = new ProcessProgramInfo();
            // S7F5 fills got with the id and body the reply carries.
            Assert.Equal(0, new PrilavelS7F5Send(10).send_wait("PB", ref got));
            Assert.Equal(("PB", "M30 END"), (got.ppid, got.ppbody));
            string body = null;
            Assert.Equal(0, new PrilavelS7F5Send(10).send("PA", ref got, (int id, int st, ref ProcessProgramInfo p, uint u) => { body = p.ppbody; return 0; }, 0));
            Assert.Equal("G1 X10", body);

            var s7f29 = new PrilavelS7F29Send(10);
            Assert.Equal(0, s7f29.send_wait(100, ref g));
            Assert.Equal(0, g);
            // A length of 100 gets 0 and a length of 70000 gets 2.
            Assert.Equal(0, s7f29.send(70000, ref g, (int id, int st, ref int a, uint u) => { cb = a; return 0; }, 0));
            Assert.Equal(2, cb);
        }

        [Fact]
        public void ProcessProgramsAreListedDeletedAndVerified()
        {
            var ids = new PrilavelStrList();
            int status = -1;
            Assert.Equal(0, new PrilavelS7F19Send(10).send(ref ids, (int id, int st, ref PrilavelStrList l, uint u) => { status = st; return 0; }, 0));
            Assert.Equal(0, status);
            // Only the first count entries are valid, so the checks look only at those.
            Assert.Contains("P1", ids.list.Take(ids.count));
            Assert.Contains("P2", ids.list.Take(ids.count));

            var del = new PrilavelS7F17Send(10);
            del.add_ppid("P1");
            del.add_ppid("P2");
            int ack = -1;
            Assert.Equal(0, del.send_wait(ref ack));
            Assert.Equal(0, ack);
            Assert.Contains("EQ10 send S7F17 2 PPIDs P1 P2 -> ACKC7 0", gem.Log());
            Assert.Equal(0, new PrilavelS7F19Send(10).send_wait(ref ids));
            // After the S7F17 ack of 0, a fresh S7F19 no longer lists P1.
            Assert.DoesNotContain("P1", ids.list.Take(ids.count));

            var pvs = new PrilavelPVSList("PA");
            pvs.add(1, 3, "bad line");
            pvs.add(2, 7, "bad value");
            int dummy = 0;
            uint up = 0;
            // This callback has no reply parameter. It adds the status to the user value, so 5
            // means status 0 with user value 5.
            Assert.Equal(0, new PrilavelS7F27Send(10).send(ref pvs, ref dummy, (id, st, u) => { up = u + (uint)st; return 0; }, 5));
            Assert.Equal(5u, up);
            Assert.Contains("EQ10 send S7F27 PPID \"PA\" 2 errors 1/3 \"bad line\" 2/7 \"bad value\" -> S7F28", gem.Log());
        }

        [Fact]
        public void ReceivedProcessProgramRequestsAreAnswered()
        {
            var ppi = new PrilavelPPI();
            var prog = new ProcessProgramInfo(11);
            var pvs = new PrilavelPVSList();
            ProgramLinks.Answer answer = (uint trid, ref DSHMSG m) => {
                switch (m.function) {
                // One answer serves every test request; it chooses the reply by function and
                // decodes only where the test checks the result.
                case 1: ppi.decode(ref m); new PrilavelS7F2Response(11).response(trid, 0); break;
                case 3: prog.decode(ref m); new PrilavelS7F4Response(11).response(trid, 0); break;
                case 5: new PrilavelS7F6Response(11).response(trid, "P7", "BODY7"); break;
                case 23: new PpAckResponse(11).response(trid, 4); break;
                case 27: pvs.decode(ref m); new ProcessProgramResponse(11).response(trid); break;
                }
            };
            // The body is L2 of the id P7 and a U4 length of 120.
            Request(new Body(7, 1).L(2).A("P7").N(44, 120), answer);
            Assert.Equal(("P7", 120, "<B 0>"), (ppi.id, ppi.length, Reply("S7F2")));
            Request(new Body(7, 3).L(2).A("P8").A("G0 Z5"), answer);
            Assert.Equal(("P8", "G0 Z5", "<B 0>"), (prog.ppid, prog.ppbody, Reply("S7F4")));
            Request(new Body(7, 5).A("P7"), answer);
            Assert.Equal("<L2 <A \"P7\"> <A \"BODY7\">>", Reply("S7F6"));
            // The S7F23 body's contents are not decoded; the answer just returns ack 4.
            Request(new Body(7, 23).L(4).A("F9").A("M1").A("1").L(0), answer);
            Assert.Equal("<B 4>", Reply("S7F24"));
            // The S7F27 body is L2: the id, then an L2 of two L3 error entries, each holding B, U4
            // and text. The second entry decodes to seqnum 4 and "E2"; S7F28 carries no body, so
            // Reply gives "".
            Request(new Body(7, 27).L(2).A("P8").L(2).L(3).N(8, 1).N(44, 2).A("E1").L(3).N(8, 3).N(44, 4).A("E2"), answer);
            Assert.Equal(("P8", 2, 4, "E2", ""), (pvs.id, pvs.count, pvs.list[1].seqnum, pvs.list[1].errw7, Reply("S7F28")));
        }

        [Fact]
        public void FormattedProcessProgramsAreRequestedAndSent()
        {
            var fpp = new PrilavelFPP();
            var s7f25 = new PrilavelS7F25Send(10, "F1");
            Assert.Equal(0, s7f25.send_wait(ref fpp));
            // The config's F1 comes back with its model, its software revision and its two command
            // codes: MOVE with two parameters (the second being "10") and HEAT with one.
            Assert.Equal(("F1", "M100", "1.0", 2), (fpp.fppid, fpp.mdln, fpp.softrev, fpp.ccode_count));
            Assert.Equal(("MOVE", 2, "10"), (fpp.ccode_list[0].a_ccode, fpp.ccode_list[0].para_count, Str(fpp.ccode_list[0].para_list[1].value)));
            Assert.Equal(("HEAT", 1), (fpp.ccode_list[1].a_ccode, fpp.ccode_list[1].para_count));

            fpp.fppid = "F2";
            fpp.softrev = "2.0";
            // The edited copy is sent back under the new id F2.
            var s7f23 = new PrilavelS7F23Send(10, ref fpp);
            int ack = -1, cb = -1;
            Assert.Equal(0, s7f23.send(ref ack, (int id, int st, ref int a, uint u) => { cb = a; return 0; }, 0));
            Assert.Equal(0, cb);
            Assert.Contains("EQ10 send S7F23 PPID \"F2\" MDLN \"M100\" SOFTREV \"2.0\" 2 commands -> ACKC7 0", gem.Log());

            var f2 = new PrilavelFPP();
            string rev = null;
            Assert.Equal(0, s7f25.send("F2", ref f2, (int id, int st, ref PrilavelFPP f, uint u) => { rev = f.softrev; return 0; }, 0));
            // F2 now keeps the second command code's parameter "350" from F1 and the new revision
            // 2.0.
            Assert.Equal(("2.0", "350"), (rev, Str(f2.ccode_list[1].para_list[0].value)));

            // Sending by id works only when the id is stored; the same call with NOPE in
            // UnknownIdsAndEmptyListsAreRefused returns -1.
            Assert.Equal(0, new PrilavelS7F23Send(10).send_wait("F2", ref ack));
            Assert.Equal(0, ack);
        }

        [Fact]
        public void RecipesAreKeptRenamedAndQueried()
        {
            var r = new PrilavelRecipe(10, "RA");
            r.set_rcpbody("body A");
            // Attributes given as strings are kept as format A, so "300" reads back with size 3.
            r.add_attr("TEMP", "300");
            r.add_attr("TIME", "45");
            Assert.Equal(0, r.set());
            var back = new PrilavelRecipe(10);
            Assert.Equal(0, back.get("RA"));
            Assert.Equal(("body A", 2, "TIME", "45"), (back.rcpbody, back.attr_count, back.attr_list[1].name, Str(back.attr_list[1].value)));
            string name = null;
            int format = 0, size = 0;
            IntPtr value = IntPtr.Zero;
            // get_attr(0, ...) returns the first attribute through its ref parameters.
            Assert.Equal(0, back.get_attr(0, ref name, ref format, ref size, ref value));
            Assert.Equal(("TEMP", PrilavelFmt.A, 3, "300"), (name, format, size, Str(value)));
            int count = back.get_id_count();

            var ren = new PrilavelRecipeRename();
            ren.eqid = 10;
            ren.set_name("RA", "RB");
            // The rename works on EQ10's table: RA is gone afterwards and RB can be read.
            Assert.Equal(0, ren.do_rename());
            Assert.True(back.get("RA") < 0);
            Assert.Equal(0, back.get("RB"));

            var rsp = new PrilavelS15Rsp();
            Assert.Equal(0, new PrilavelS15F9Send(10).send_wait("RB", ref rsp));
            Assert.Equal((0, 0, "1"), (rsp.rmack, rsp.rcpstate, rsp.rcpver));
            int status = -1;
            // The callback adds status and rmack, so 0 means both were 0. The count below stays
            // the same because RB was renamed to RC, not copied.
            Assert.Equal(0, new PrilavelS15F5Send(10).send("RB", "RC", ref rsp, (int id, int st, ref PrilavelS15Rsp x, uint u) => { status = st + x.rmack; return 0; }, 0));
            Assert.Equal(0, status);
            Assert.Equal(0, back.get("RC"));
            Assert.Equal(count, back.get_id_count());

            Assert.Equal(0, new PrilavelS15F3Send(10).send_wait("NS1", 2, ref rsp));
            Assert.Equal(0, rsp.rmack);
            Assert.Contains("EQ10 send S15F3 RMNSSPEC \"NS1\" RMNSCMD 2 -> RMACK 0", gem.Log());
            Assert.Equal(0, new PrilavelS15F7Send(10).send("OBJ", ref rsp, (int id, int st, ref PrilavelS15Rsp x, uint u) => { status = x.rmack; return 0; }, 0));
            Assert.Equal(0, status);
            Assert.InRange(rsp.rmspace, 1u, 65535u);
            Assert.Contains($"EQ10 send S15F7 OBJSPEC \"OBJ\" -> RMACK 0 RMSPACE {rsp.rmspace}", gem.Log());

            var s18 = new PrilavelRcpS15F18Rsp();
            var s15f17 = new PrilavelS15F17Send(10);
            // With section code 7 the reply has q_count 3, the recipe body, a Generic section
            // whose first attribute holds R1, and a Parameters section with TEMP and TIME from the
            // config.
            Assert.Equal(0, s15f17.send_wait("R1", 7, ref s18));
            Assert.Equal((3, 0, "recipe one body"), (s18.q_count, s18.rmack, s18.rcpbody));
            Assert.Equal(("Generic", 2, "R1"), (s18.m_secnm.secnm, s18.m_secnm.attr_count, Str(s18.m_secnm.attr_list[0].value)));
            Assert.Equal((1, "Parameters", "TIME", "60"), (s18.s_count, s18.secnm_list[0].secnm, s18.secnm_list[0].attr_list[1].name, Str(s18.secnm_list[0].attr_list[1].value)));
            int sections = -1;
            // r_count * 10 + s_count gives 1, so with code 4 the reply has r_count 0 and s_count
            // 1, and no body.
            Assert.Equal(0, s15f17.send("R1", 4, ref s18, (int id, int st, ref PrilavelRcpS15F18Rsp x, uint u) => { sections = x.r_count * 10 + x.s_count; return 0; }, 0));
            Assert.Equal(1, sections);
            Assert.Null(s18.rcpbody);
        }

        [Fact]
        public void ReceivedRecipeRequestsAreAnswered()
        {
            var act = new PrilavelRecipeNameAction();
            var ren = new PrilavelRecipeRename();
            var rcp = new PrilavelRecipe(11);
            var ret = new PrilavelRecipeRetrieve();
            ProgramLinks.Answer answer = (uint trid, ref DSHMSG m) => {
                // Cases 3 and 13 answer with this default ack; case 5 replaces it with an ack of 1
                // and an error.
                var ack = new PrilavelS15Rsp(0);
                switch (m.function) {
                case 3: act.decode(ref m); new ErrorInfoAckResponse { eqid = 11 }.response(trid, ref ack); break;
                case 5:
                    ren.decode(ref m);
                    ack = new PrilavelS15Rsp(1);
                    ack.add_error(3, "in use");
                    new PrilavelS15F6Response(11).response(trid, ref ack);
                    break;
                case 13: rcp.decode(ref m); new ErrorInfoAckExtResponse { eqid = 11 }.response(trid, ref ack); break;
                case 17:
                    ret.decode(ref m);
                    var s18 = new PrilavelRcpS15F18Rsp();
                    s18.set_init_info(3, "BODY", 0);
                    s18.set_m_secnm("Gen");
                    // Each attribute value is an unmanaged ANSI copy of a one-character string, so
                    // its count is 1.
                    s18.add_m_secnm_attr("A1", 16, 1, Marshal.StringToHGlobalAnsi("x"));
                    s18.add_secnm("S1");
                    s18.add_secnm_attr(0, "B1", 16, 1, Marshal.StringToHGlobalAnsi("y"));
                    new PrilavelS15F18Response(11).response(trid, ref s18);
                    break;
                }
            };
            // The body is L2 of the namespace id and a U1 command 4 (41 is the U1 code in
            // JobsTests).
            Request(new Body(15, 3).L(2).A("NS2").N(41, 4), answer);
            Assert.Equal(("NS2", 4, "<L2 <U 0> <L0>>"), (act.rcpid, act.cmd, Reply("S15F4")));
            Request(new Body(15, 5).L(2).A("R5").A("R6"), answer);
            Assert.Equal(("R5", "R6", "<L2 <U 1> <L1 <L2 <U 3> <A \"in use\">>>>"), (ren.rcpid, ren.new_rcpid, Reply("S15F6")));
            // The body is L5: U4 1, BOOLEAN 1 (format 9), the recipe id, an L1 holding the
            // attribute P = 9, and the body B7.
            Request(new Body(15, 13).L(5).N(44, 1).N(9, 1).A("R7").L(1).L(2).A("P").A("9").A("B7"), answer);
            Assert.Equal(("R7", "B7", 1, 1, "9"), (rcp.rcpid, rcp.rcpbody, rcp.updt_flag, rcp.attr_count, Str(rcp.attr_list[0].value)));
            // The S15F14 reply is L3: an empty string, an empty list, then the default ack.
            Assert.Equal("<L3 <A \"\"> <L0> <L2 <U 0> <L0>>>", Reply("S15F14"));
            Request(new Body(15, 17).L(2).A("R7").N(41, 5), answer);
            Assert.Equal(("R7", 5), (ret.rcpid, ret.seccode));
            // The logged reply nests the Generic section, the S1 section and the body, followed by
            // the default ack.
            Assert.Equal("<L2 <L3 <L2 <A \"Gen\"> <L1 <L2 <A \"A1\"> <A \"x\">>>> <L1 <L2 <A \"S1\"> <L1 <L2 <A \"B1\"> <A \"y\">>>>> <A \"BODY\">> <L2 <U 0> <L0>>>", Reply("S15F18"));
        }

        [Fact]
        public void UnknownIdsAndEmptyListsAreRefused()
        {
            var pp = new ProcessProgramInfo(10);
            // A failed Load leaves valid false.
            Assert.True(pp.Load("NOPE") < 0);
            Assert.False(pp.valid);
            Assert.True(pp.delete("NOPE") < 0);
            Assert.Equal(0, pp.alloc_id("PZ"));
            Assert.Equal(0, pp.delete("PZ"));
            // After alloc_id and a delete, a second delete of the same id fails.
            Assert.True(pp.delete("PZ") < 0);

            var got = new ProcessProgramInfo();
            // An unknown id still returns 0, but got.ppid stays null.
            Assert.Equal(0, new PrilavelS7F5Send(10).send_wait("NOPE", ref got));
            Assert.Null(got.ppid);
            var del = new PrilavelS7F17Send(10);
            del.add_ppid("NOPE");
            int ack = -1;
            Assert.Equal(0, del.send_wait(ref ack));
            // Deleting an unknown id is answered with ack 4.
            Assert.Equal(4, ack);
            // Sending by id fails locally with -1 because NOPE isn't stored.
            Assert.Equal(-1, new PrilavelS7F23Send(10).send_wait("NOPE", ref ack));
            var fpp = new PrilavelFPP();
            Assert.Equal(0, new PrilavelS7F25Send(10, "NOPE").send_wait(ref fpp));
            // An unknown formatted program returns 0 with no command codes.
            Assert.Equal(0, fpp.ccode_count);

            var rcp = new PrilavelRecipe(10);
            Assert.True(rcp.get("NOPE") < 0);
            Assert.False(rcp.valid);
            Assert.True(rcp.delete("NOPE") < 0);
            Assert.Equal(0, rcp.alloc_id("RZ"));
            // alloc_id alone makes the object valid; get fails again after the delete.
            Assert.True(rcp.valid);
            Assert.Equal(0, rcp.delete("RZ"));
            Assert.True(rcp.get("RZ") < 0);
            var rsp = new PrilavelS15Rsp();
            Assert.Equal(0, new PrilavelS15F9Send(10).send_wait("NOPE", ref rsp));
            // The refusal carries rmack 1 and one error whose text names the requested id.
            Assert.Equal((1, 1, "unknown RCPSPEC \"NOPE\""), (rsp.rmack, rsp.count, rsp.list[0].errtext));
            Assert.Equal(0, new PrilavelS15F5Send(10).send_wait("NOPE", "R9", ref rsp));
            Assert.Equal(1, rsp.rmack);
            var s18 = new PrilavelRcpS15F18Rsp();
            Assert.Equal(0, new PrilavelS15F17Send(10).send_wait("NOPE", 7, ref s18));
            // An unknown recipe is answered with rmack 1, one error and no sections.
            Assert.Equal((1, 1, 0), (s18.rmack, s18.err_count, s18.s_count));

            // An empty S7F17 list deletes every process program the other end holds.
            Assert.Equal(2, new ProcessProgramInfo(11).get_id_count());
            // The S7F17 is sent from EQ11 with no ids added and is answered with ack 0. The count
            // read through device 11 then drops from the config's two (Q1, Q2) to zero.
            Assert.Equal(0, new PrilavelS7F17Send(11).send_wait(ref ack));
            Assert.Equal(0, ack);
            Assert.Equal(0, new ProcessProgramInfo(11).get_id_count());
        }
    }
}
