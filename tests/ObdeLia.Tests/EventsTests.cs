/*
 * Tests events, reports, alarms, traces, spooling, online, clock and terminal messages between two
 * links set up back to back, shared by every test through the class fixture EventsLinks. Tests of
 * the equipment side send from eqid 8 and check acknowledge codes, callback arguments, the tables
 * read back through report, event and alarm objects, and lines in the shared communication log.
 * Tests of the receiving side build a raw primary with Msg and Put and send it through Request.
 * The handler placed on OnMessage decodes it on eqid 9 and answers, and the reply body bytes are
 * compared. Table changes made by one test on eqid 8 stay in place for later tests, because the
 * links are set up only once per class.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using ObdeLia;
using Xunit;
using HSMS = SsDotNet35.SsDotNet35;

namespace ObdeLia.Tests
{
    /// <summary>
    /// Two links set up back to back for the whole class: eqid 8 (the library's side) and eqid 9,
    /// whose poll thread hands each received primary to OnMessage.
    /// </summary>
    public class EventsLinks : IDisposable
    {
        /// <summary>
        /// Eq is eqid 8 and Host is eqid 9. A non-null Eq also marks that Start has already run.
        /// </summary>
        public PrilavelEquipment Eq, Host;
        /// <summary>
        /// Request replaces this before each send. When it is null, the poll callback does nothing
        /// with the received primary.
        /// </summary>
        public Action<uint, DSHMSG> OnMessage;

        /// <summary>
        /// Both link configs get these lines, so both ends hold the same reports, events, alarms,
        /// trace, terminal and variables. Tests depend on them: for example, the list variable 4104
        /// of report 102 yields member values 25 and 26, the defaults of SV 1001 and 1002.
        /// </summary>
        static readonly string[] Tables = {
            "RP 100 Temps 1001 1002", "RP 101 Pressure 1003", "RP 102 Pairs 1003 4104",
            "CE 200 LotStart 1 100 101", "CE 201 LotEnd 1", "CE 202 Spare 1",
            "AL 5001 OverTemp 4 1 200 201 Chamber over temperature", "AL 5002 LowPressure 6 0 0 0 Low pressure",
            "TR T1 000010 10 2 1001 1002", "TERM 1",
            "SV 1001 U4 Temp1 25", "SV 1002 U4 Temp2 26", "SV 1003 A Pressure low", "DV 4104 L Pair 1001,1002",
        };

        /// <summary>
        /// Every test constructor calls this, because xUnit builds a new test class instance per
        /// test. The null check on Eq makes the links start only once per class.
        /// </summary>
        public void Start(EngineFixture gem)
        {
            if (Eq != null) return;
            // Each link names the other as its peer, so messages sent on eqid 8 arrive at eqid 9
            // and the reverse.
            Eq = Link(gem, 8, 9);
            Host = Link(gem, 9, 8);
            // Each value packs stream and function into one number. For example, 0x60b gives sf >>
            // 8 = 6 and sf & 0xff = 11, so set_pri_msg(6, 11) registers S6F11 as a primary that
            // Host accepts. The same split gives S5F1, S6F1, S2F43, S2F23, S1F17, S1F15, S10F1 and
            // S10F5.
            foreach (var sf in new[] { 0x60b, 0x501, 0x601, 0x22b, 0x217, 0x111, 0x10f, 0xa01, 0xa05 })
                Assert.Equal(0, Host.set_pri_msg(sf >> 8, sf & 0xff));
            // Polling starts only after all primaries are registered. The callback forwards the
            // transaction id and the message to whatever OnMessage holds at that moment.
            Host.start_poll((int id, uint trid, ref DSHMSG m) => OnMessage?.Invoke(trid, m));
        }

        /// <summary>
        /// The config is written to ev&lt;eqid&gt;.cfg in the fixture directory. DEVICE and PEER
        /// come first, followed by the shared tables.
        /// </summary>
        static PrilavelEquipment Link(EngineFixture gem, int eqid, int peer)
        {
            var eq = new PrilavelEquipment(eqid, gem.Config("ev" + eqid + ".cfg",
                new[] { "DEVICE " + eqid, "PEER " + peer }.Concat(Tables).ToArray()), 0);
            // A non-zero result from start or enable fails the class setup, and so fails every
            // test in the class.
            Assert.Equal(0, eq.start(""));
            Assert.Equal(0, eq.enable((id, st, u) => 0, 0));
            return eq;
        }

        /// <summary>
        /// The links are left to the engine's stop: PrilavelEquipment.stop keeps its limit
        /// monitors for eqids 0..7 only.
        /// </summary>
        public void Dispose()
        {
            // Host is null if Start never ran. Only polling is stopped here.
            Host?.stop_poll();
        }
    }

    /// <summary>
    /// The "gem" collection shares the single EngineFixture with LinkTests, and xUnit does not run
    /// tests of one collection in parallel.
    /// </summary>
    [Collection("gem")]
    public class EventsTests : IClassFixture<EventsLinks>
    {
        readonly EngineFixture gem;
        readonly EventsLinks links;
        public EventsTests(EngineFixture gem, EventsLinks links)
        {
            this.gem = gem;
            this.links = links;
            links.Start(gem);
        }

        /// <summary>
        /// Builds a primary in a fresh 512-byte buffer, ready for Put items to be appended.
        /// </summary>
        static DSHMSG Msg(int s, int f)
        {
            var m = new DSHMSG();
            prilavel_lib.PrilavelSetupMsgForSend(ref m, s, f, 1, new byte[512], 512);
            return m;
        }

        /// <summary>
        /// For format 0, value is passed both as the item and as the count; every other format gets
        /// a count of 1. In this file, format 0 begins a list, and the next count items are its
        /// members, e.g. Put(ref m, 0, 3) followed by three items.
        /// </summary>
        static void Put(ref DSHMSG m, int format, int value) { HSMS.D_PutItem(ref m, format, ref value, format == 0 ? value : 1); }

        /// <summary>Sends m from eqid 8 to eqid 9 and returns the body of the reply.</summary>
        byte[] Request(DSHMSG m, Action<uint, DSHMSG> handler)
        {
            // The handler is set before sending, so the poll thread on eqid 9 sees it when the
            // primary arrives.
            var r = new DSHMSG();
            links.OnMessage = handler;
            // Blocks until eqid 9 answers. The request buffer is freed afterward, and the reply
            // must carry the request's function plus one.
            Assert.Equal(0, PrilavelEquipment.send_request_wait(8, ref m, ref r));
            PrilavelEquipment.prilavel_free_msg_buffer(ref m);
            Assert.Equal(m.function + 1, r.function);
            // The body is copied out before prilavel_free_msg releases the reply buffer.
            var body = new byte[r.length];
            Marshal.Copy(r.buffer, body, 0, r.length);
            PrilavelEquipment.prilavel_free_msg(ref r);
            return body;
        }

        [Fact]
        public void ReportsAreDefinedReadBackAndRequested()
        {
            // Report 300 links VIDs 1001 and 1003 and report 301 links 1002. The first argument of
            // add_vid is the position of the report in the order the reports were added.
            var s2f33 = new PrilavelS2F33Send(8);
            s2f33.add_rpid(300);
            s2f33.add_vid(0, 1001);
            s2f33.add_vid(0, 1003);
            s2f33.add_rpid(301);
            s2f33.add_vid(1, 1002);
            int drack = -1, got = -1;
            // The callback receives the ack and the user value 7, so got = 0 + 7 = 7 means DRACK
            // 0.
            Assert.Equal(0, s2f33.send(ref drack, (int id, int st, ref int ack, uint u) => { got = ack + (int)u; return 0; }, 7));
            Assert.Equal(7, got);
            Assert.Contains("EQ8 send S2F33 2 reports RPTID 300 VID 1001 1003 RPTID 301 VID 1002 -> DRACK 0", gem.Log());

            // A new PrilavelReport reads the defined report back. get_id_list returns get_id_count
            // ids, covering both the new report 301 and table reports such as Temps.
            var rp = new PrilavelReport(8, 300);
            Assert.True(rp.valid);
            Assert.Equal(new uint[] { 1001, 1003 }, rp.vid_list);
            var ids = new uint[10];
            var names = new string[10];
            Assert.Equal(rp.get_id_count(), rp.get_id_list(ids, names, 10));
            Assert.Contains(301u, ids);
            Assert.Contains("Temps", names);

            var content = new PrilavelRpContent();
            PrilavelRpContent seen = null;
            // The callback receives the same object that was passed by ref, so the content is
            // filled in place.
            Assert.Equal(0, new PrilavelS6F19Send(8).send(300, ref content, (int id, int st, ref PrilavelRpContent c, uint u) => { seen = c; return st; }, 0));
            Assert.Same(content, seen);
            Assert.Equal(300u, content.rpid);
            Assert.Equal(new uint[] { 1001, 1003 }, content.vid_list);
            Assert.Equal(2, content.count);
            // send_wait reuses content, which then holds only report 301's VID list.
            Assert.Equal(0, new PrilavelS6F19Send(8).send_wait(301, ref content));
            Assert.Equal(new uint[] { 1002 }, content.vid_list);
            Assert.Contains("EQ8 send S6F19 RPTID 301 -> S6F20 <L1", gem.Log());

            // A report holding a list variable gives its id and the list's member values.
            var pairs = new PrilavelRpContent();
            // get_content and the (eqid, rpid) constructor give the same result. v_list[1] is the
            // list variable 4104, whose members are the SV defaults 25 and 26.
            Assert.Equal(0, new PrilavelReport(8, 102).get_content(ref pairs));
            Assert.Equal(102u, pairs.rpid);
            foreach (var c in new[] { pairs, new PrilavelRpContent(8, 102) })
            {
                Assert.Equal(new uint[] { 1003, 4104 }, c.vid_list);
                Assert.Equal(new[] { 25, 26 }, c.v_list[1].v_L_list.list.Select(v => Marshal.ReadInt32(v.value)));
            }

            // set_rp_link with a count of 3 replaces report 300's links, so a fresh read shows
            // three variables.
            Assert.Equal(0, rp.set_rp_link(3, new[] { 1001, 1002, 1003 }));
            Assert.Equal(3, new PrilavelReport(8, 300).v_count);
        }

        [Fact]
        public void ReportRules()
        {
            var s2f33 = new PrilavelS2F33Send(8);
            s2f33.add_rpid(100);
            s2f33.add_vid(0, 1001);
            int drack = -1;
            Assert.Equal(0, s2f33.send_wait(ref drack));
            // Report 100 comes from the table, so defining it again is refused. With only one
            // report added, position 1 does not exist and add_vid returns -1.
            Assert.Equal(3, drack);                          // defined already
            Assert.Equal(-1, s2f33.add_vid(1, 1002));

            s2f33 = new PrilavelS2F33Send(8);
            s2f33.add_rpid(310);
            s2f33.add_vid(0, 1001);
            Assert.Equal(0, s2f33.send_wait(ref drack));
            Assert.True(new PrilavelReport(8, 310).valid);
            // After clear, sending report 310 with no VIDs deletes it with DRACK 0, and it reads
            // back as invalid.
            s2f33.clear();
            s2f33.add_rpid(310);                             // no VIDs: deleted
            Assert.Equal(0, s2f33.send_wait(ref drack));
            Assert.Equal(0, drack);
            Assert.False(new PrilavelReport(8, 310).valid);

            var content = new PrilavelRpContent();
            // An unknown report still completes with 0, but content comes back with no variables.
            Assert.Equal(0, new PrilavelS6F19Send(8).send_wait(999, ref content));
            Assert.Equal(0, content.vid_count);
        }

        [Fact]
        public void EventsAreLinkedEnabledAndReported()
        {
            // Links reports 100 and 101 to event 202. rpname_list then gives the report names from
            // the table.
            var s2f35 = new PrilavelS2F35Send(8);
            s2f35.add_ceid(202);
            s2f35.add_rpid(0, 100);
            s2f35.add_rpid(0, 101);
            int lrack = -1, erack = -1, got = -1;
            Assert.Equal(0, s2f35.send(ref lrack, (int id, int st, ref int ack, uint u) => { got = ack; return 0; }, 0));
            Assert.Equal(0, got);
            Assert.Contains("EQ8 send S2F35 1 events CEID 202 RPTID 100 101 -> LRACK 0", gem.Log());
            var ce = new PrilavelCE(8, 202);
            Assert.Equal(new uint[] { 100, 101 }, ce.rpid_list);
            Assert.Equal(new[] { "Temps", "Pressure" }, ce.rpname_list);

            var s2f37 = new PrilavelS2F37Send(8);
            s2f37.add_ceid(202);
            s2f37.add_ceid(201);
            // A first argument of 0 disables both listed events with ERACK 0.
            Assert.Equal(0, s2f37.send_wait(0, ref erack));
            Assert.Equal(0, erack);
            Assert.False(new PrilavelCE(8, 201).enabled);
            var s6f11 = new PrilavelS6F11Send(8);
            // S6F11 for the disabled event 202 returns 300 instead of 0.
            Assert.Equal(300, s6f11.send(202, (id, st, ceid, u) => 0, 0));
            // A first argument of 1 enables the events again; got = 0 + 10 shows ERACK 0.
            Assert.Equal(0, s2f37.send(1, ref erack, (int id, int st, ref int ack, uint u) => { got = ack + 10; return 0; }, 0));
            Assert.Equal(10, got);
            Assert.True(new PrilavelCE(8, 202).enabled);

            uint reported = 0;
            // The callback gets the CEID and the user value: 202 + 5 = 207.
            Assert.Equal(0, s6f11.send(202, (id, st, ceid, u) => { reported = ceid + u; return 0; }, 5));
            Assert.Equal(207u, reported);
            Assert.Contains("EQ8 send S6F11 CEID 202 DATAID", gem.Log());
            Assert.Equal(0, s6f11.send_wait(200));

            var cinfo = new PrilavelCeContent();
            // The content is built from current links: report 100 gives VIDs 1001 and 1002, and
            // report 101 gives 1003.
            Assert.Equal(0, ce.get_content(ref cinfo));
            Assert.Equal(202u, cinfo.ceid);
            Assert.Equal(2, cinfo.count);
            Assert.Equal(new uint[] { 1001, 1002 }, cinfo.rp_list[0].vid_list);
            Assert.Equal(101u, cinfo.rp_list[1].rpid);
            Assert.Equal(new uint[] { 1003 }, cinfo.rp_list[1].vid_list);
        }

        [Fact]
        public void EventRules()
        {
            int lrack = -1, erack = -1;
            // Each tuple is (CEID, RPID, expected LRACK): unknown event 999 gives 4, unknown
            // report 999 gives 5, and event 200, which already has links, gives 3.
            foreach (var (ceid, rpid, expected) in new[] { (999u, 100u, 4), (201u, 999u, 5), (200u, 100u, 3) })
            {
                var s2f35 = new PrilavelS2F35Send(8);
                s2f35.add_ceid(ceid);
                s2f35.add_rpid(0, rpid);
                Assert.Equal(0, s2f35.send_wait(ref lrack));
                Assert.Equal(expected, lrack);
            }
            // The refused link leaves event 201 without reports. rpid_list may be null, so an
            // empty array stands in.
            Assert.Empty(new PrilavelCE(8, 201).rpid_list ?? new uint[0]);

            var s2f37 = new PrilavelS2F37Send(8);
            s2f37.add_ceid(200);
            s2f37.add_ceid(999);
            // The unknown id 999 makes ERACK 1, yet event 200 reads enabled afterward.
            Assert.Equal(0, s2f37.send_wait(0, ref erack));
            Assert.Equal(1, erack);
            Assert.True(new PrilavelCE(8, 200).enabled);

            var ce = new PrilavelCE(8, 999);
            Assert.False(ce.valid);
            var cinfo = new PrilavelCeContent();
            Assert.Equal(-1, ce.get_content(ref cinfo));
            // An unknown event has no content (-1), and sending it fails with a negative result.
            Assert.True(new PrilavelS6F11Send(8).send(999, (id, st, c, u) => 0, 0) < 0);
        }

        [Fact]
        public void EventReportIsDecodedAndAcknowledgedByTheHost()
        {
            var m = new DSHMSG();
            IntPtr buf = Marshal.AllocHGlobal(1024);
            // The CEID format is switched only for this encode. The finally block restores I4U
            // even if the encode fails, so later tests do not inherit the two-byte format.
            Assert.Equal(0, gem.Engine.set_data_format(prilavel_const.X_FMT_CEID, PrilavelFmt.I2U));
            try { Assert.Equal(0, prilavel_lib.PrilavelEncodeS6F11(8, 200, 3, ref m, buf, 1024)); }
            finally { gem.Engine.set_data_format(prilavel_const.X_FMT_CEID, PrilavelFmt.I4U); }
            // Enumerable.Range(8, 4) reads bytes 8 to 11 of the encoded buffer, where the CEID
            // item sits.
            Assert.Equal(new byte[] { 0xA9, 2, 0, 200 }, Enumerable.Range(8, 4).Select(i => Marshal.ReadByte(m.buffer, i)));   // <U2 200>
            // The decoder on eqid 9 resolves reports from its own copy of the tables.
            var cinfo = new PrilavelCeContent(9);
            int rc = -1;
            // The handler decodes and then responds with code 0, which is the last byte of the
            // returned body.
            var body = Request(m, (trid, sm) => { rc = cinfo.decode(ref sm); new PrilavelS6F12Response(9).response(trid, 0); });
            Assert.Equal(new byte[] { 0x21, 1, 0 }, body);
            Assert.Equal(0, rc);
            Assert.Equal(200u, cinfo.ceid);
            // Event 200's reports come from the table line "CE 200 LotStart 1 100 101".
            Assert.Equal(new uint[] { 100, 101 }, cinfo.rp_list.Select(r => r.rpid));
            Assert.Equal(new uint[] { 1001, 1002 }, cinfo.rp_list[0].vid_list);
            Assert.Contains("EQ9 recv S6F11", gem.Log());
        }

        [Fact]
        public void AlarmsAreReadReportedEnabledAndListed()
        {
            var al = new PrilavelAlarm(8, 5001);
            Assert.True(al.valid);
            Assert.Equal("OverTemp", al.name);
            // altx is padded with spaces to 40 characters.
            Assert.Equal("Chamber over temperature".PadRight(40), al.altx);
            Assert.Equal("LotStart", al.ce_on_name);
            Assert.Equal(201u, al.ce_off);
            // Disables 5002 so the S5F1 below can show that sending a disabled alarm is refused.
            Assert.Equal(0, new PrilavelAlarm(8, 5002).set_enabled(false));
            var ids = new uint[5];
            // Two alarms are returned and the unused slots of ids stay 0.
            Assert.Equal(2, al.get_id_list(ids, new string[5], 5));
            Assert.Equal(new uint[] { 5001, 5002, 0, 0, 0 }, ids);

            var s5f1 = new PrilavelS5F1Send(8);
            uint reported = 0;
            // The callback gets the ALID plus the user value: 5001 + 3 = 5004.
            Assert.Equal(0, s5f1.send(5001, 1, (id, st, alid, u) => { reported = alid + u; return 0; }, 3));
            Assert.Equal(5004u, reported);
            // The logged ALCD is 132 when set here and 4 when cleared later. The table category
            // for 5001 is 4.
            Assert.Contains("EQ8 send S5F1 ALID 5001 ALCD 132 set \"Chamber over temperature\" -> ACKC5 0", gem.Log());
            // The disabled alarm gives 300, the same code as a disabled event.
            Assert.Equal(300, s5f1.send(5002, 1, (id, st, alid, u) => 0, 0));   // disabled

            var s5f3 = new PrilavelS5F3Send(8);
            s5f3.set_info(5002, 128, 0);
            int ackc5 = -1, got = -1;
            // ACKC5 0 for set_info(5002, 128, 0) leaves alarm 5002 enabled, so the next S5F1 for
            // it succeeds.
            Assert.Equal(0, s5f3.Send(ref ackc5, (int id, int st, ref int ack, uint u) => { got = ack; return 0; }, 0));
            Assert.Equal(0, got);
            Assert.True(new PrilavelAlarm(8, 5002).enabled);
            Assert.Equal(0, s5f1.send_wait(5002, 1));

            var s5f5 = new PrilavelS5F5Send(8);
            s5f5.add_alid(5001);
            s5f5.add_alid(5002);
            var list = new PrilavelAlarmList();
            PrilavelAlarmList seen = null;
            // The callback receives the same list object, filled in place.
            Assert.Equal(0, s5f5.send(ref list, (int id, int st, ref PrilavelAlarmList l, uint u) => { seen = l; return 0; }, 0));
            Assert.Same(list, seen);
            Assert.Equal(2, list.count);
            Assert.Equal(5002u, list.list[1].alid);
            // The ALCD 6 and the text come from the table line for 5002.
            Assert.Equal(6, list.list[1].alcd);
            Assert.Equal("Low pressure".PadRight(40), list.list[1].altx);
            Assert.Contains("EQ8 send S5F5 ALID 5001 5002 -> S5F6 2 alarms", gem.Log());
            Assert.Equal(0, s5f1.send_wait(5001, 0));
            Assert.Contains("EQ8 send S5F1 ALID 5001 ALCD 4 clear", gem.Log());
        }

        [Fact]
        public void AlarmRules()
        {
            Assert.False(new PrilavelAlarm(8, 9999).valid);
            Assert.True(new PrilavelS5F1Send(8).send_wait(9999, 1) < 0);
            var s5f3 = new PrilavelS5F3Send(8);
            // An unknown ALID in set_info gives ACKC5 1.
            s5f3.set_info(9999, 0, 0);
            int ackc5 = -1;
            Assert.Equal(0, s5f3.send_wait(ref ackc5));
            Assert.Equal(1, ackc5);
            // Afterward, alarm 5001 reads disabled.
            Assert.Equal(0, s5f3.send_wait(9999, 1, ref ackc5));       // all alarms
            Assert.Equal(0, ackc5);
            Assert.False(new PrilavelAlarm(8, 5001).enabled);
            // set_info(0, 128, 1) enables 5001 again.
            s5f3.set_info(0, 128, 1);
            Assert.Equal(0, s5f3.send_wait(ref ackc5));
            Assert.True(new PrilavelAlarm(8, 5001).enabled);

            var s5f5 = new PrilavelS5F5Send(8);
            var list = new PrilavelAlarmList();
            // No ALIDs asks for every alarm, so both table alarms come back.
            Assert.Equal(0, s5f5.send_wait(ref list));                 // empty list: all alarms
            Assert.Equal(2, list.count);
            s5f5.add_alid(9999);
            Assert.Equal(0, s5f5.send_wait(ref list));
            // An unknown ALID comes back as a single entry with ALCD 0.
            Assert.Equal(9999u, list.list.Single().alid);
            Assert.Equal(0, list.list[0].alcd);
        }

        [Fact]
        public void AlarmReportIsDecodedAndAcknowledgedByTheHost()
        {
            var al = new PrilavelAlarm(9);
            int rc = 1, rc2 = 1;
            // 7777 is not in the table. Each handler call copies the previous result into rc2
            // before decoding, so after the loop rc2 holds the result for 7777 and rc the result
            // for 5002.
            foreach (var alid in new[] { 7777, 5002 })
            {
                // The primary is a three-item list: the ALCD byte 0x86, the ALID and the
                // 12-character text.
                var m = Msg(5, 1);
                Put(ref m, 0, 3);
                Put(ref m, 8, 0x86);
                Put(ref m, 44, alid);
                HSMS.D_PutItem(ref m, 16, "Low pressure", 12);
                var body = Request(m, (trid, sm) => { rc2 = rc; rc = al.decode(ref sm); new PrilavelS5F2Response(9).response(trid, 0); });
                Assert.Equal(new byte[] { 0x21, 1, 0 }, body);
            }
            Assert.Equal(-1, rc2);                                     // unknown ALID
            Assert.Equal(0, rc);
            Assert.Equal(5002u, al.alid);
            // The decoded on_off and alcd come from the 0x86 item.
            Assert.Equal(1, al.on_off);
            Assert.Equal(0x86, al.alcd);
        }

        [Fact]
        public void TraceIsDefinedReadBackAndItsDataDecoded()
        {
            // Trace T2 samples 1001 and 1002, 6 samples in groups of 2.
            var tr = new PrilavelTrace(8) { traceid = "T2", dsper = "000005", total_sample = 6, group_size = 2, svid_count = 2, svid_list = new uint[] { 1001, 1002 } };
            var s2f23 = new PrilavelS2F23Send(8);
            s2f23.set_info(ref tr);
            int tiaack = -1, got = -1;
            Assert.Equal(0, s2f23.Send(ref tiaack, (int id, int st, ref int ack, uint u) => { got = ack; return 0; }, 0));
            Assert.Equal(0, got);
            Assert.Contains("EQ8 send S2F23 TRID \"T2\" DSPER \"000005\" TOTSMP 6 REPGSZ 2 SVID 1001 1002 -> TIAACK 0", gem.Log());
            var back = new PrilavelTrace(8);
            Assert.Equal(0, back.get("T2"));
            Assert.Equal("000005", back.dsper);
            Assert.Equal(new uint[] { 1001, 1002 }, back.svid_list);

            // Each tuple is (DSPER, group size, expected TIAACK): "5s" gives 3 and a group size of
            // 0 gives 5.
            foreach (var (dsper, size, expected) in new[] { ("5s", 2, 3), ("000005", 0, 5) })
            {
                tr.dsper = dsper;
                tr.group_size = size;
                s2f23.set_info(ref tr);
                Assert.Equal(0, s2f23.send_wait(ref tiaack));
                Assert.Equal(expected, tiaack);
            }
            // An unknown trace id reads back negative.
            Assert.True(back.get("T9") < 0);

            // The S6F1 body is a four-item list: trace id T1, sample number 3, a 12-character time
            // and a list of 4 values.
            var m = Msg(6, 1);
            Put(ref m, 0, 4);
            HSMS.D_PutItem(ref m, 16, "T1", 2);
            Put(ref m, 44, 3);
            HSMS.D_PutItem(ref m, 16, "240102030405", 12);
            Put(ref m, 0, 4);
            foreach (var v in new[] { 21, 31, 22, 32 }) Put(ref m, 44, v);
            var data = new PrilavelTraceData(9);
            int rc = -1;
            var body = Request(m, (trid, sm) => { rc = data.decode(ref sm); new PrilavelS6F2Response(9).response(trid, 0); });
            Assert.Equal(new byte[] { 0x21, 1, 0 }, body);
            Assert.Equal(0, rc);
            Assert.Equal(3, data.sample_no);
            // T1's table line lists SVIDs 1001 and 1002, so the values map in turn: 21 to 1001, 31
            // to 1002, 22 to 1001 and 32 to 1002, which makes list[2] equal to 22.
            Assert.Equal(new uint[] { 1001, 1002, 1001, 1002 }, data.list.Select(v => v.vid));
            Assert.Equal(22, Marshal.ReadInt32(data.list[2].value));

            m = Msg(2, 23);
            Put(ref m, 0, 0);
            // An S2F23 with an empty list is answered with code 4, the last byte of the body.
            body = Request(m, (trid, sm) => new PrilavelS2F24Response(9).response(trid, 4));
            Assert.Equal(new byte[] { 0x21, 1, 4 }, body);
        }

        [Fact]
        public void SpoolingIsDefinedRefusedAndRequested()
        {
            var sp = new PrilavelSpoolSend();
            // add_list takes stream, function count and functions, as the log line below shows.
            sp.add_list(2, 2, new[] { 13, 15 });
            sp.add_list(6, 1, new[] { 11 });
            var s2f43 = new PrilavelS2F43Send(8, ref sp);
            var rsp = new PrilavelSpoolRsp();
            PrilavelSpoolRsp seen = null;
            Assert.Equal(0, s2f43.send(ref rsp, (int id, int st, ref PrilavelSpoolRsp r, uint u) => { seen = r; return 0; }, 0));
            Assert.Same(rsp, seen);
            Assert.Equal(0, rsp.rsack);
            Assert.Contains("EQ8 send S2F43 2 streams S2 F13,15 S6 F11 -> RSACK 0", gem.Log());
            int rsda = -1, got = -1;
            var s6f23 = new PrilavelS6F23Send(8);
            // With a first argument of 0, the callback gets RSDA 0.
            Assert.Equal(0, s6f23.send(0, ref rsda, (int id, int st, ref int ack, uint u) => { got = ack; return 0; }, 0));
            Assert.Equal(0, got);

            sp.clear();
            sp.add_list(1, 0, new int[0]);
            sp.add_list(6, 2, new[] { 11, 12 });
            // Stream 1 with no functions, together with S6 F11 and F12, gives RSACK 1. Stream 1
            // has STRACK 1 and stream 6 has STRACK 4, with only function 12 listed.
            Assert.Equal(0, s2f43.send_wait(ref rsp));
            Assert.Equal(1, rsp.rsack);
            Assert.Equal(2, rsp.count);
            Assert.Equal(1, rsp.list[0].strack);
            Assert.Equal(4, rsp.list[1].strack);
            Assert.Equal(new[] { 12 }, rsp.list[1].func_list);

            sp.clear();
            // An empty definition is accepted; the following S6F23 with argument 1 then gets RSDA
            // 2.
            Assert.Equal(0, s2f43.send_wait(ref rsp));               // spooling off
            Assert.Equal(0, s6f23.send_wait(1, ref rsda));
            Assert.Equal(2, rsda);

            var m = Msg(2, 43);
            // Two units are built: stream 2 with functions 13 and 14, and stream 5 with an empty
            // function list.
            Put(ref m, 0, 2);
            Put(ref m, 0, 2); Put(ref m, 41, 2); Put(ref m, 0, 2); Put(ref m, 41, 13); Put(ref m, 41, 14);
            Put(ref m, 0, 2); Put(ref m, 41, 5); Put(ref m, 0, 0);
            var list = new PrilavelSpoolList();
            var used = new PrilavelSpoolList();
            // After decode, the entry made by add_stream stays at index 0 with count 0, and the
            // decoded units follow it.
            used.add_stream(7);
            int rc = -1;
            var body = Request(m, (trid, sm) =>
            {
                rc = list.decode(ref sm);
                used.decode(ref sm);
                // The error reply has one unit: stream 2, STRACK 4 and refused function 14. The
                // whole body is compared byte for byte.
                var err = new PrilavelSpoolRsp(1);
                var unit = new PrilavelSpoolRspUnit(4) { stream = 2 };
                unit.add_func(14);
                err.add(unit);
                new PoolErrorResponse(9).response(trid, ref err);
            });
            Assert.Equal(0, rc);
            Assert.Equal(new[] { 2, 5 }, list.list.Select(u => u.stream));
            Assert.Equal(new[] { 13, 14 }, list.list[0].func_list);
            Assert.Equal((0, 2), (used.list[0].count, used.list[1].stream));
            Assert.Equal(new[] { 13, 14 }, used.list[1].func_list);
            Assert.Equal(new byte[] { 1, 2, 0x21, 1, 1, 1, 1, 1, 3, 0xa5, 1, 2, 0x21, 1, 4, 1, 1, 0xa5, 1, 14 }, body);
        }

        [Fact]
        public void OnlineAndClockRequests()
        {
            var s1f17 = new PrilavelS1F17Send(8);
            int onlack = -1, tiack = -1, got = -1;
            Assert.Equal(0, s1f17.Send(ref onlack, (int id, int st, ref int ack, uint u) => { got = ack; return 0; }, 0));
            Assert.Equal(0, got);
            // A second S1F17 while online gives ONLACK 2.
            Assert.Equal(0, s1f17.send_wait(ref onlack));
            Assert.Equal(2, onlack);                                   // online already
            Assert.Contains("EQ8 send S1F17 -> ONLACK 2", gem.Log());

            var s2f31 = new PrilavelS2F31Send(8, "20240102030405");
            // got = 0 + 1, so the 14-digit time gives TIACK 0, while "2024-01-02" gives TIACK 1.
            Assert.Equal(0, s2f31.send(ref tiack, (int id, int st, ref int ack, uint u) => { got = ack + 1; return 0; }, 0));
            Assert.Equal(1, got);
            Assert.Contains("EQ8 send S2F31 TIME \"20240102030405\" -> TIACK 0", gem.Log());
            s2f31.set_info("2024-01-02");
            Assert.Equal(0, s2f31.send_wait(ref tiack));
            Assert.Equal(1, tiack);

            // Eqid 9 answers S1F17 with 1 and S1F15 with 0, and each body ends with that code.
            var body = Request(Msg(1, 17), (trid, sm) => new PrilavelS1F18Response(9).response(trid, 1));
            Assert.Equal(new byte[] { 0x21, 1, 1 }, body);
            body = Request(Msg(1, 15), (trid, sm) => new PrilavelS1F16Response(9).response(trid, 0));
            Assert.Equal(new byte[] { 0x21, 1, 0 }, body);
        }

        [Fact]
        public void TerminalTextsAreSentAndAnswered()
        {
            int ackc10 = -1, got = -1;
            var s10f3 = new PrilavelS10F3Send(8, new PrilavelTermMsg(1, "Load lot"));
            Assert.Equal(0, s10f3.Send(ref ackc10, (int id, int st, ref int ack, uint u) => { got = ack; return 0; }, 0));
            Assert.Equal(0, got);
            Assert.Contains("EQ8 send S10F3 TID 1 \"Load lot\" -> ACKC10 0", gem.Log());
            // Terminal 1 is in the table ("TERM 1"); TID 7 gives ACKC10 2.
            Assert.Equal(0, s10f3.send_wait(7, "x", ref ackc10));
            Assert.Equal(2, ackc10);                                   // no such terminal

            var multi = new PrilavelTermMultiMsg { tid = 1, count = 2, list = new[] { "Line one", "Line two" } };
            var s10f5 = new PrilavelS10F5Send(8, multi);
            Assert.Equal(0, s10f5.send(ref ackc10, (int id, int st, ref int ack, uint u) => { got = ack + 1; return 0; }, 0));
            Assert.Equal(1, got);
            Assert.Contains("EQ8 send S10F5 TID 1 2 lines \"Line one\" \"Line two\" -> ACKC10 0", gem.Log());

            // S10F1 carries a two-item list: TID 1 and the text "Hello".
            var m = Msg(10, 1);
            Put(ref m, 0, 2);
            Put(ref m, 8, 1);
            HSMS.D_PutItem(ref m, 16, "Hello", 5);
            var body = Request(m, (trid, sm) => new PrilavelS10F2Response(9).response(trid, 0));
            Assert.Equal(new byte[] { 0x21, 1, 0 }, body);
            // An S10F5 with an empty body is answered through TerminalResponse with code 1.
            body = Request(Msg(10, 5), (trid, sm) => new TerminalResponse(9).response(trid, 1));
            Assert.Equal(new byte[] { 0x21, 1, 1 }, body);
        }
    }
}
