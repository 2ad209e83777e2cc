/*
 * Exercises stream 16 process-job and control-job handling over two linked devices, checking both
 * the sending side and the receiving side. JobLinks brings up EQ14, whose config seeds PJ1, PJ2
 * and CJ1, and EQ15, which takes the registered S16 primaries in Received and keeps the last
 * decoded object in a public field. Tests either call the library's send classes from EQ14 and
 * check the reply objects and the engine log, or build raw bodies with Request and then inspect
 * what Received decoded. Every test shares the "gem" collection's EngineFixture, so log checks
 * match the latest line and each test deletes the jobs it adds.
 */
using System;
using System.Runtime.InteropServices;
using ObdeLia;
using Xunit;
using HSMS = SsDotNet35.SsDotNet35;

namespace ObdeLia.Tests
{
    /// <summary>
    /// Two links set up back to back: EQ14 holds the job tables and sends the S16 requests, whose
    /// other end answers from those tables; EQ15 receives raw S16 primaries from EQ14 and answers
    /// them with the library's decode and response classes.
    /// </summary>
    public class JobLinks : IDisposable
    {
        /// <summary>
        /// Besides holding the link, Sender guards Start: once it is set, later calls return at
        /// once. The constructor of every test can then call Start, yet the links are brought up
        /// only once per class.
        /// </summary>
        public PrilavelEquipment Sender, Receiver;
        public PrilavelPrjCmd PrjCmd;
        public PrilavelPrj Prj;
        public PrilavelMultiPrj MultiPrj;
        public PrilavelPrjIdList PrjIds;
        public PrilavelCjCmd CjCmd;

        public void Start(EngineFixture gem)
        {
            if (Sender != null) return;
            // The config seeds the job tables the tests rely on. Two process jobs (PJ1, PJ2) and
            // one control job (CJ1) exist before any test runs, so the counts checked later are 3
            // after PJ3 is added and 2 after CJ2 is added.
            Sender = new PrilavelEquipment(14, gem.Config("eq14.cfg", "DEVICE 14", "PEER 15", "PRJSPACE 10",
                "PRJ PJ1 3 14 W1 W2", "PRJ PJ2 0 14 W3", "CJ CJ1 2"), 0);
            Receiver = new PrilavelEquipment(15, gem.Config("eq15.cfg", "DEVICE 15", "PEER 14"), 0);
            // A nonzero start or enable fails the fixture, so no test runs on a half-built link.
            Assert.Equal(0, Sender.start(""));
            Assert.Equal(0, Receiver.start(""));
            Assert.Equal(0, Sender.enable((id, st, u) => 0, 0));
            Assert.Equal(0, Receiver.enable((id, st, u) => 0, 0));
            // Registers S16F5, F11, F15, F17 and F27 as primaries EQ15 takes; each one has a case
            // in Received, and Request only works for these functions.
            foreach (int f in new[] { 5, 11, 15, 17, 27 }) Assert.Equal(0, Receiver.set_pri_msg(16, f));
            // From here on each registered primary reaching EQ15 goes to Received; Dispose stops
            // this.
            Receiver.start_poll(Received);
        }

        /// <summary>The receiving program: decodes each request and answers it.</summary>
        void Received(int eqid, uint trid, ref DSHMSG m)
        {
            // Each case keeps its decoded object in a field before answering, so a test can
            // inspect it after Request returns; a function with no case gets no answer.
            switch (m.function) {
            case 5:
                PrjCmd = new PrilavelPrjCmd();
                // A failed decode leaves the reply's job id empty. acka starts at 1 and is cleared
                // below only when the command has no parameters.
                var rsp5 = new PrilavelS16Rsp(PrjCmd.decode(ref m) == 0 ? PrjCmd.prjid : "", 1);
                // An S16F5 with an empty parameter list is refused with error 13, which the STOP
                // request in ProcessJobRequestsAreReceivedAndAnswered expects as "<U 13> <A \"no
                // parameter\">".
                if (PrjCmd.count == 0) { rsp5.acka = 0; rsp5.add_error(13, "no parameter"); }
                new PrilavelS16F6Response(eqid).response(trid, ref rsp5);
                break;
            case 11:
                Prj = new PrilavelPrj(eqid);
                // The reply echoes the decoded id with acka 1 and no errors, which the test sees
                // as <L2 <A "PJ5"> <L2 <BOOLEAN 1> <L0>>>.
                var rsp11 = new PrilavelS16Rsp(Prj.decode(ref m) == 0 ? Prj.prjid : "", 1);
                new ProjectErrorResponse(eqid).response(trid, ref rsp11);
                break;
            case 15:
                MultiPrj = new PrilavelMultiPrj(eqid);
                MultiPrj.decode(ref m);
                var rsp15 = new PrilavelS16MultiPrjRsp(1);
                // Echoes every decoded job id in the order it arrived, so sending PJ5 then PJ6
                // yields <L2 <A "PJ5"> <A "PJ6">>.
                for (int i = 0; i < MultiPrj.count; i++) rsp15.add_prjid(MultiPrj.list[i].prjid);
                new PrilavelS16F16Response(eqid).response(trid, ref rsp15);
                break;
            case 17:
                PrjIds = new PrilavelPrjIdList();
                PrjIds.decode(ref m);
                var rsp17 = new PrilavelS16MultiPrjRsp(0);
                // Only the first id is accepted; every later one becomes an error 3 entry. For the
                // ids PJ5 and PJ4 the reply carries one id and one error, "unknown PJ4".
                rsp17.add_prjid(PrjIds.list[0]);
                for (int i = 1; i < PrjIds.count; i++) rsp17.add_error(3, "unknown " + PrjIds.list[i]);
                new PrilavelS16F18Response(eqid).response(trid, rsp17);
                break;
            case 27:
                CjCmd = new PrilavelCjCmd();
                CjCmd.decode(ref m);
                // Only CJ1 is accepted. Any other id gets acka 0 with error 3 and "unknown " plus
                // the id, for example "unknown CJ7".
                var rsp27 = CjCmd.cjid == "CJ1" ? new PrilavelS16F27Rsp(1) : new PrilavelS16F27Rsp(0, 3, "unknown " + CjCmd.cjid);
                new PrilavelS16F28Response(eqid).response(trid, ref rsp27);
                break;
            }
        }

        public void Dispose()
        {
            // Receiver is null when Start never ran, in which case there is no poll to stop.
            if (Receiver != null) Receiver.stop_poll();
        }
    }

    [Collection("gem")]
    public class JobsTests : IClassFixture<JobLinks>
    {
        /// <summary>
        /// These are the SECS format codes that Request passes to D_PutItem. For L the paired value
        /// is taken as the list's element count; every other format is written as one item.
        /// </summary>
        const int L = 0, B = 8, BOOL = 9, A = 16, U1 = 41, U4 = 44;
        readonly EngineFixture gem;
        readonly JobLinks links;

        public JobsTests(EngineFixture gem, JobLinks links)
        {
            this.gem = gem;
            this.links = links;
            // The fixture's Start returns early after the first test, so this call only
            // initializes once.
            links.Start(gem);
        }

        /// <summary>
        /// Sends a primary from EQ14 to EQ15, its body written item by item with HSMS.D_PutItem
        /// from (format, value) pairs (a list's value is its item count), and returns the log line
        /// of the reply that came back.
        /// </summary>
        string Request(int function, params object[] items)
        {
            // wbit 1 asks for a reply. The 2048-byte unmanaged buffer belongs to this method and
            // is freed right after the send.
            var m = new DSHMSG { stream = 16, function = function, wbit = 1, buffer = Marshal.AllocHGlobal(2048) };
            // items is read two at a time: a format code, then its value.
            for (int i = 0; i < items.Length; i += 2) {
                int fmt = (int)items[i];
                // A string is written with its length as the item count; any other value is
                // unboxed as an int.
                if (items[i + 1] is string s) HSMS.D_PutItem(ref m, fmt, s, s.Length);
                else { int v = (int)items[i + 1]; HSMS.D_PutItem(ref m, fmt, ref v, fmt == L ? v : 1); }
            }
            var r = new DSHMSG();
            // Sends from device 14 and blocks until the reply lands in r.
            Assert.Equal(0, PrilavelEquipment.send_request_wait(14, ref m, ref r));
            Marshal.FreeHGlobal(m.buffer);
            // The reply must be the primary's function plus one, for example F28 for F27; the body
            // itself is read from the log, so r is freed right after.
            Assert.Equal(function + 1, r.function);
            PrilavelEquipment.prilavel_free_msg(ref r);
            string[] log = gem.Log().Split('\n');
            // Takes the last log line, because the shared log also holds the replies to earlier
            // requests. For Request(27, ...) this searches for "EQ14 recv S16F28" and returns null
            // if no such line exists.
            return Array.FindLast(log, l => l.Contains("EQ14 recv S16F" + (function + 1)));
        }

        [Fact]
        public void ControlJobIsStoredReadBackAndCommanded()
        {
            // Works on EQ14's control-job table; alloc_id reserves CJ2 there before any attributes
            // are added.
            var cj = new PrilavelCj(14);
            Assert.True(cj.alloc_id("CJ2") >= 0);
            var text = new PrilavelCjAttr(PrilavelEnum.ATTRID.SINGLE_TEXT);
            text.text_list.add_text("CAR1");
            text.text_list.add_text("CAR2");
            var status = new PrilavelCjAttr(PrilavelEnum.ATTRID.S14F9_STATUS);
            // add_slot's first argument is the index of a status entry added earlier: slots 1 and
            // 2 go to CAR1 (entry 0) and slot 5 to CAR2 (entry 1).
            status.add_MaterialOutStatus("CAR1", 1);
            status.add_slot(0, 1);
            status.add_slot(0, 2);
            status.add_MaterialOutStatus("CAR2", 2);
            status.add_slot(1, 5);
            var spec = new PrilavelCjAttr(PrilavelEnum.ATTRID.S14F9_SPEC);
            // A spec pairs a source carrier with a destination carrier: CAR1 goes to CAR3 with
            // source slot 1 and destination slot 4, and CAR2 goes to CAR4 with no slots.
            spec.add_MaterialOutSpec("CAR1", "CAR3");
            spec.add_src_slot(0, 1);
            spec.add_dst_slot(0, 4);
            spec.add_MaterialOutSpec("CAR2", "CAR4");
            var pause = new PrilavelCjAttr(PrilavelEnum.ATTRID.PAUSE_EVENT);
            pause.pause_event.add_ceid(100);
            pause.pause_event.add_ceid(200);
            var proc = new PrilavelCjAttr(PrilavelEnum.ATTRID.PROCESS_CONTROL);
            proc.add_prj_proc("PJ1");
            // One 4-byte unmanaged int holding 1500 is passed by pointer to both rules. It is
            // freed only after the read-back assertions.
            IntPtr speed = Marshal.AllocHGlobal(4);
            Marshal.WriteInt32(speed, 1500);
            proc.proc_control_spec[0].add_control_rule("SPEED", U4, 1, speed);
            proc.proc_control_spec[0].add_output_rule(2, U4, 1, speed);
            var states = new PrilavelCjAttr(PrilavelEnum.ATTRID.STATE_OR_CONTROL);
            states.prj_state_list.add_prj_state("PJ1", 3);
            states.prj_state_list.add_prj_state("PJ2", 0);
            // Unlike the other attributes, this one is built with no type and set through
            // set_num_attr.
            var start = new PrilavelCjAttr();
            start.set_num_attr(PrilavelEnum.ATTRID.STATION_NUMBER, 1);
            foreach (var a in new[] { new PrilavelCjAttr(PrilavelEnum.ATTRID.CARRIERID), text, status, spec, pause, proc, states, start })
            {
                // A foreach variable can't be passed by ref, so each attribute is copied to a
                // local first.
                var x = a;
                cj.add_attr(ref x);
            }
            // Stores CJ2 in the table. The count of 2 covers CJ1 from the config plus CJ2.
            Assert.Equal(0, cj.set());
            Assert.Equal(2, cj.get_id_count());

            var back = new PrilavelCj(14);
            Assert.Equal(0, back.get("CJ2"));
            Assert.Equal(8, back.attr_count);
            // Attributes are looked up by attr_index, not by array position. The indexes used are
            // 0, 1, 4, 5, 6, 7, 9 and 10, one for each of the eight attributes.
            PrilavelCjAttr Get(int i) => Array.Find(back.attr_list, a => a.attr_index == i);
            Assert.Equal("CJ2", Get(0).str_data);
            Assert.Equal(new[] { "CAR1", "CAR2" }, Get(1).text_list.text_list);
            Assert.Equal(2, Get(4).status_count);
            Assert.Equal(new[] { 1, 2 }, Get(4).mtrl_out_status[0].car_slot.slotid_list);
            Assert.Equal("CAR2", Get(4).mtrl_out_status[1].car_slot.carid);
            Assert.Equal(2, Get(5).spec_count);
            Assert.Equal("CAR3", Get(5).mtrl_out_spec[0].dst_car_slot.carid);
            Assert.Equal(new[] { 4 }, Get(5).mtrl_out_spec[0].dst_car_slot.slotid_list);
            Assert.Equal(new uint[] { 100, 200 }, Get(6).pause_event.ceid_list);
            Assert.Equal("PJ1", Get(7).proc_control_spec[0].prjobid);
            Assert.Equal(1500, Marshal.ReadInt32(Get(7).proc_control_spec[0].control_rule_list.control_list[0].value));
            Assert.Equal(2, Get(7).proc_control_spec[0].output_rule_list.output_list[0].status);
            Assert.Equal(new[] { "PJ1", "PJ2" }, Get(9).prj_state_list.prj_list);
            Assert.Equal(1, Get(10).num_data);
            // The attribute set through STATION_NUMBER comes back with attrid "StartMethod".
            Assert.Equal("StartMethod", Get(10).attrid);
            Marshal.FreeHGlobal(speed);

            var ids = new string[4];
            // get_id_list fills at most four slots and returns how many it filled; the slots it
            // doesn't reach stay null.
            Assert.Equal(2, cj.get_id_list(ids, new string[4], 4));
            Assert.Equal(new[] { "CJ1", "CJ2", null, null }, ids);

            // CJ2 is still in the table at this point, so the answer is expected to be acka 1 with
            // no error.
            var send = new PrilavelS16F27Send(14, new PrilavelCjCmd("CJ2", prilavel_const.CJ_Start, "MODE", "AUTO"));
            var rsp = new PrilavelS16F27Rsp();
            int status27 = -1;
            uint upara = 0;
            // The callback receives the transfer status and the user value 7 given as send's last
            // argument.
            Assert.Equal(0, send.send(ref rsp, (int id, int st, ref PrilavelS16F27Rsp r, uint u) => { status27 = st; upara = u; return 0; }, 7));
            Assert.Equal(0, status27);
            Assert.Equal(7u, upara);
            Assert.Equal(1, rsp.acka);
            Assert.False(rsp.err_flag);
            // The log shows the command as its number, followed by the parameter's name.
            Assert.Contains("EQ14 send S16F27 CTLJOBID \"CJ2\" CTLJOBCMD 1 CPNAME \"MODE\"", gem.Log());
            // Deleting CJ2 brings the count back to 1, leaving the table as the config set it for
            // the other tests.
            Assert.Equal(0, cj.delete("CJ2"));
            Assert.Equal(1, cj.get_id_count());
        }

        [Fact]
        public void UnknownControlJobsAreRefused()
        {
            var cj = new PrilavelCj(14);
            // A failed get still records the requested id, leaves no attributes and leaves valid
            // false.
            Assert.True(cj.get("CJ9") < 0);
            Assert.Equal("CJ9", cj.cjid);
            Assert.Equal(0, cj.attr_count);
            Assert.True(cj.delete("CJ9") < 0);
            // alloc_id refuses an id that already exists, here CJ1 from the config.
            Assert.True(cj.alloc_id("CJ1") < 0);
            Assert.False(cj.valid);
            // A job with an empty id is refused by set with -1.
            Assert.Equal(-1, new PrilavelCj(14, "").set());

            var send = new PrilavelS16F27Send(14, new PrilavelCjCmd("CJ9", prilavel_const.CJ_Stop));
            var rsp = new PrilavelS16F27Rsp();
            // send_wait returns 0 even for a refused command; the refusal (acka 0, error 3 naming
            // CJ9) is carried only in rsp.
            Assert.Equal(0, send.send_wait(ref rsp));
            Assert.Equal(0, rsp.acka);
            Assert.True(rsp.err_flag);
            Assert.Equal(3, rsp.errcode);
            Assert.Contains("CJ9", rsp.errtext);
            Assert.Contains("EQ14 send S16F27 CTLJOBID \"CJ9\" CTLJOBCMD 6", gem.Log());
            // A send object built without a command fails with -1.
            Assert.Equal(-1, new PrilavelS16F27Send(14).send_wait(ref rsp));
        }

        [Fact]
        public void ControlJobCommandIsReceivedAndAnswered()
        {
            // The raw S16F27 body is L3 holding the job id, a U1 command and an L2 name/value
            // pair. Received decodes it into links.CjCmd.
            string reply = Request(27, L, 3, A, "CJ1", U1, prilavel_const.CJ_Pause, L, 2, A, "REASON", A, "OPERATOR");
            Assert.Equal("CJ1", links.CjCmd.cjid);
            Assert.Equal(prilavel_const.CJ_Pause, links.CjCmd.cmd);
            Assert.True(links.CjCmd.para_flag);
            Assert.Equal("REASON", links.CjCmd.obj_para.name);
            // The parameter value is a pointer to an ANSI string.
            Assert.Equal("OPERATOR", Marshal.PtrToStringAnsi(links.CjCmd.obj_para.value));
            Assert.EndsWith("<L2 <BOOLEAN 1> <L0>>", reply);

            // An empty parameter list leaves para_flag false, and CJ7 isn't CJ1, so the reply is a
            // refusal.
            reply = Request(27, L, 3, A, "CJ7", U1, prilavel_const.CJ_Abort, L, 0);
            Assert.False(links.CjCmd.para_flag);
            Assert.EndsWith("<L2 <BOOLEAN 0> <L2 <U 3> <A \"unknown CJ7\">>>", reply);
        }

        [Fact]
        public void ProcessJobIsStoredReadBackAndSent()
        {
            var prj = new PrilavelPrj(14);
            Assert.True(prj.alloc_id("PJ3") >= 0);
            prj.init_set("PJ3", prilavel_const.MF_CARRIER, 1, "RCP1", 1);
            foreach (var id in new[] { "CAR1", "CAR2" })
            {
                // CAR1 gets slots 1 and 2 and CAR2 gets slot 3, which the read-back below checks
                // through car_class_list.
                var car = new Carrier(14, id);
                car.AddSlot(new PrilavelCarSlot(id == "CAR1" ? 1 : 3, "S" + id, "M" + id, ""));
                if (id == "CAR1") car.AddSlot(new PrilavelCarSlot(2, "S2", "M2", ""));
                // Carrier ids and carrier objects are added in the same order, so
                // car_class_list[i] belongs to carid_list[i].
                prj.add_carid(id);
                prj.add_car_class(car);
            }
            var rcp = new PrilavelRecipe("RCP1");
            IntPtr temp = Marshal.AllocHGlobal(4);
            Marshal.WriteInt32(temp, 350);
            rcp.add_attr("TEMP", U4, 1, temp);
            prj.set_recipe_class(rcp);
            prj.add_ceid(300);
            // Stores PJ3; get_id_count then counts PJ1, PJ2 and PJ3.
            Assert.Equal(0, prj.set());
            var back = new PrilavelPrj(14);
            Assert.Equal(0, back.get("PJ3"));
            Assert.Equal(new[] { "CAR1", "CAR2" }, back.carid_list);
            Assert.Equal(2, back.car_class_count);
            Assert.Equal(2, back.car_class_list[0].slot_count);
            Assert.Equal(2, back.car_class_list[0].slot_list[1].SlotId);
            Assert.Equal(3, back.car_class_list[1].slot_list[0].SlotId);
            Assert.Equal("RCP1", back.rcpid);
            Assert.Equal("TEMP", back.rcp_class.attr_list[0].name);
            Assert.Equal(350, Marshal.ReadInt32(back.rcp_class.attr_list[0].value));
            Assert.Equal(new uint[] { 300 }, back.pause_ceid_list);
            Assert.Equal(1, back.prprocessstart);
            Assert.Equal(3, back.get_id_count());
            prj.add_carid("CAR3");                                   // a carrier given without slots
            // Calling set again for the same id updates PJ3 in place. The read-back then has three
            // carrier ids, the third carrier with 0 slots.
            Assert.Equal(0, prj.set());
            Assert.Equal(0, back.get("PJ3"));
            Assert.Equal((3, 0), (back.carid_count, back.car_class_list[2].slot_count));
            Marshal.FreeHGlobal(temp);

            var s11 = new PrilavelS16F11Send(14);
            var rsp = new PrilavelS16Rsp();
            int st11 = -1;
            // Sends PJ3 as stored in EQ14's table; the callback's status and the reply are both
            // checked.
            Assert.Equal(0, s11.send("PJ3", ref rsp, (int id, int st, ref PrilavelS16Rsp r, uint u) => { st11 = st; return 0; }, 0));
            Assert.Equal(0, st11);
            Assert.Equal("PJ3", rsp.prjid);
            Assert.Equal(1, rsp.acka);
            Assert.Contains("EQ14 send S16F11 PRJOBID \"PJ3\" MF 13 \"CAR1\" \"CAR2\"", gem.Log());

            var s15 = new PrilavelS16F15Send(14);
            // add_id returns 0 only for ids in the table;
            // UnknownProcessJobsAndEmptyListsAreRefused shows PJ9 being refused.
            Assert.Equal(0, s15.add_id("PJ1"));
            Assert.Equal(0, s15.add_id("PJ3"));
            var multi = new PrilavelS16MultiPrjRsp();
            Assert.Equal(0, s15.send(ref multi, (int id, int st, ref PrilavelS16MultiPrjRsp r, uint u) => 0, 0));
            Assert.Equal(new[] { "PJ1", "PJ3" }, multi.prj_list);
            Assert.Equal(1, multi.acka);
            Assert.Contains("EQ14 send S16F15 2 jobs PRJOBID \"PJ1\" MF 14 \"W1\" \"W2\" PRJOBID \"PJ3\"", gem.Log());

            var s5 = new PrilavelS16F5Send(14, "PJ1", "PAUSE");
            s5.add_para("REASON", "OPERATOR");
            s5.add_para("LEVEL", "2");
            // This send class spells its method Send, not send.
            Assert.Equal(0, s5.Send(ref rsp, (int id, int st, ref PrilavelS16Rsp r, uint u) => 0, 0));
            Assert.Equal("PJ1", rsp.prjid);
            Assert.Equal(1, rsp.acka);
            Assert.Contains("EQ14 send S16F5 PRJOBID \"PJ1\" PRCMDNAME \"PAUSE\" 2 params", gem.Log());

            var states = new PrilavelPrjStateList();
            Assert.Equal(0, new PrilavelS16F19Send(14).send(ref states, (int id, int st, ref PrilavelPrjStateList r, uint u) => 0, 0));
            Assert.Equal(new[] { "PJ1", "PJ2", "PJ3" }, states.prj_list);
            // The config's PJ1 reports PRST_PROCESSING, while PJ2 and the new PJ3 report 0.
            Assert.Equal(new[] { prilavel_const.PRST_PROCESSING, 0, 0 }, states.state_list);
            int space = 0, cbspace = 0;
            Assert.Equal(0, new PrilavelS16F21Send(14).Send(ref space, (int id, int st, ref int s, uint u) => { cbspace = s; return 0; }, 0));
            // With the config's PRJSPACE 10 and three jobs stored, the callback reports 7.
            Assert.Equal(7, cbspace);

            var s17 = new PrilavelS16F17Send(14);
            s17.list.add_prjid("PJ3");
            Assert.Equal(0, s17.send(ref multi, (int id, int st, ref PrilavelS16MultiPrjRsp r, uint u) => 0, 0));
            Assert.Equal(new[] { "PJ3" }, multi.prj_list);
            Assert.Equal(1, multi.acka);
            Assert.Contains("EQ14 send S16F17 1 PRJOBID \"PJ3\"", gem.Log());
            // Deleting PJ3 returns the count to the config's two jobs.
            Assert.Equal(0, prj.delete("PJ3"));
            Assert.Equal(2, prj.get_id_count());
        }

        [Fact]
        public void UnknownProcessJobsAndEmptyListsAreRefused()
        {
            var prj = new PrilavelPrj(14);
            Assert.True(prj.get("PJ9") < 0);
            Assert.False(prj.valid);
            Assert.True(prj.delete("PJ9") < 0);
            Assert.True(prj.alloc_id("PJ1") < 0);
            // A job with an empty id is refused by set with -1.
            Assert.Equal(-1, new PrilavelPrj(14, "").set());
            var s15 = new PrilavelS16F15Send(14);
            // An unknown id is rejected and doesn't grow the list, which stays at 0.
            Assert.True(s15.add_id("PJ9") < 0);
            Assert.Equal(0, s15.count);

            var rsp = new PrilavelS16Rsp();
            var s5 = new PrilavelS16F5Send(14, "PJ9", "ABORT");
            // The refusal comes back with acka 0 and error 3 naming PJ9 in list[0].
            Assert.Equal(0, s5.send_wait(ref rsp));
            Assert.Equal(0, rsp.acka);
            Assert.Equal(3, rsp.list[0].errcode);
            Assert.Contains("PJ9", rsp.list[0].errtext);

            var unset = new PrilavelPrj(14, "PJ8", prilavel_const.MF_MATERIAL);
            unset.add_mid("W9");
            // PJ8 is built in memory and never stored, so sending the object is refused with one
            // error. Sending it by id fails locally with a negative result.
            Assert.Equal(0, new PrilavelS16F11Send(14).send_wait(ref unset, ref rsp));
            Assert.Equal(0, rsp.acka);
            Assert.Equal(1, rsp.count);
            Assert.True(new PrilavelS16F11Send(14).send_wait("PJ8", ref rsp) < 0);

            var s17 = new PrilavelS16F17Send(14);
            var multi = new PrilavelS16MultiPrjRsp();
            // An S16F17 with an empty id list is answered with acka 0 and error 13.
            Assert.Equal(0, s17.send_wait(ref multi));
            Assert.Equal(0, multi.acka);
            Assert.Equal(13, multi.err_list[0].errcode);
            s17.list.add_prjid("PJ2");
            s17.list.add_prjid("PJ7");
            // PJ2 exists and PJ7 doesn't: the reply is acka 0, PJ2 is listed and there is one
            // error naming PJ7.
            Assert.Equal(0, s17.send_wait(ref multi));
            Assert.Equal(0, multi.acka);
            Assert.Equal(new[] { "PJ2" }, multi.prj_list);
            Assert.Equal(1, multi.err_count);
            Assert.Contains("PJ7", multi.err_list[0].errtext);
        }

        [Fact]
        public void ProcessJobRequestsAreReceivedAndAnswered()
        {
            // The recipe is L3: a U1, the recipe id, then one L2 attribute TEMP = 350.
            object[] recipe = { L, 3, U1, 1, A, "RCP1", L, 1, L, 2, A, "TEMP", U4, 350 };
            object[] job = { A, "PJ5", B, prilavel_const.MF_MATERIAL, L, 2, A, "W7", A, "W8" };
            object[] tail = { BOOL, 1, L, 2, U4, 100, U4, 200 };
            // The top-level L7 counts U4 1, the three job items (id, B, mid list), the recipe list
            // and the two tail items (BOOLEAN, pause-event list): 1 + 3 + 1 + 2 = 7.
            string reply = Request(11, Concat(new object[] { L, 7, U4, 1 }, job, recipe, tail));
            Assert.Equal("PJ5", links.Prj.prjid);
            Assert.Equal(new[] { "W7", "W8" }, links.Prj.mid_list);
            Assert.Equal("RCP1", links.Prj.rcpid);
            Assert.Equal("TEMP", links.Prj.rcp_class.attr_list[0].name);
            Assert.Equal(350, Marshal.ReadInt32(links.Prj.rcp_class.attr_list[0].value));
            Assert.Equal(new uint[] { 100, 200 }, links.Prj.pause_ceid_list);
            Assert.EndsWith("<L2 <A \"PJ5\"> <L2 <BOOLEAN 1> <L0>>>", reply);

            object[] carrier = { L, 6, A, "PJ6", B, prilavel_const.MF_CARRIER, L, 1, L, 2, A, "CAR5", L, 2, U1, 1, U1, 2 };
            // Each job is an L6: three job items, the recipe and two tail items. The first job's
            // L6 header ends the leading array; the carrier array carries its own header and adds
            // a carrier list of CAR5 with slots 1 and 2.
            reply = Request(15, Concat(new object[] { L, 2, U4, 1, L, 2, L, 6 }, job, recipe, tail, carrier, recipe, tail));
            Assert.Equal(2, links.MultiPrj.count);
            Assert.Equal(new[] { "W7", "W8" }, links.MultiPrj.list[0].mid_list);
            PrilavelPrj pj6 = links.MultiPrj.list[1];
            Assert.Equal("PJ6", pj6.prjid);
            Assert.Equal(new[] { "CAR5" }, pj6.carid_list);
            Assert.Equal(1, pj6.car_class_count);
            Assert.Equal(2, pj6.car_class_list[0].slot_list[1].SlotId);
            Assert.EndsWith("<L2 <L2 <A \"PJ5\"> <A \"PJ6\">> <L2 <BOOLEAN 1> <L0>>>", reply);

            // The first id is accepted and the second refused, as Received does for S16F17.
            reply = Request(17, L, 2, A, "PJ5", A, "PJ4");
            Assert.Equal(new[] { "PJ5", "PJ4" }, links.PrjIds.list);
            Assert.EndsWith("<L2 <L1 <A \"PJ5\">> <L2 <BOOLEAN 0> <L1 <L2 <U 3> <A \"unknown PJ4\">>>>>", reply);

            // The S16F5 body is L4: U4 1, the job id, the command, and an L2 of two name/value
            // pairs. The second pair's value is a U4 read back through a pointer.
            reply = Request(5, L, 4, U4, 1, A, "PJ5", A, "START", L, 2, L, 2, A, "MODE", A, "AUTO", L, 2, A, "LOT", U4, 7);
            Assert.Equal("START", links.PrjCmd.cmd);
            Assert.Equal(2, links.PrjCmd.count);
            Assert.Equal("LOT", links.PrjCmd.list[1].name);
            Assert.Equal(7, Marshal.ReadInt32(links.PrjCmd.list[1].value));
            Assert.EndsWith("<L2 <A \"PJ5\"> <L2 <BOOLEAN 1> <L0>>>", reply);
            // An empty parameter list makes Received answer with error 13.
            reply = Request(5, L, 4, U4, 2, A, "PJ5", A, "STOP", L, 0);
            Assert.EndsWith("<L2 <BOOLEAN 0> <L1 <L2 <U 13> <A \"no parameter\">>>>>", reply);
        }

        /// <summary>
        /// Joins the fragments in argument order into one flat (format, value) array for Request.
        /// </summary>
        static object[] Concat(params object[][] parts)
        {
            var all = new System.Collections.Generic.List<object>();
            foreach (var p in parts) all.AddRange(p);
            return all.ToArray();
        }
    }
}
