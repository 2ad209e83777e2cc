/*
 * Tests carrier, port, substrate and S14 object handling over two local equipment links, 12 and
 * 13, that live in static fields and are started once for the whole collection. Outgoing tests
 * send from link 12 and check both the answer it gets back and the engine log from gem.Log().
 * Incoming tests build a raw message with the item helpers and pass it to Exchange. Link 13's poll
 * callback then decodes the message and sends a reply, and the test checks the decoded fields and
 * the logged reply body. Several tests rely on the entries declared in link 12's config: CAR1, W0,
 * ports 1 and 2, G1 and CJ1.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using ObdeLia;
using Xunit;
using HSMS = SsDotNet35.SsDotNet35;

namespace ObdeLia.Tests
{
    /// <summary>
    /// Carriers, ports, substrates and objects (S14). Link 12 is the sender whose other end holds
    /// the carriers, ports, port groups and objects of its config; link 13 is set up back to back
    /// with it and answers what 12 sends as raw primaries.
    /// </summary>
    [Collection("gem")]
    public class MaterialTests
    {
        const int HOST = 12, EQ = 13;
        /// <summary>
        /// Static so that the links outlive the per-test class instances that xUnit creates; the
        /// constructor sets them up only once.
        /// </summary>
        static PrilavelEquipment host, eq;
        readonly EngineFixture gem;

        public MaterialTests(EngineFixture gem)
        {
            this.gem = gem;
            // Every test after the first finds the links already started and enabled, so it skips
            // setup.
            if (host != null) return;
            // The config entries give link 12 the carrier, substrate, ports, port group and object
            // that tests later expect to be known, or to be refused as duplicates.
            host = new PrilavelEquipment(HOST, gem.Config("eq12.cfg", "DEVICE 12", "PEER 13", "CARRIER CAR1 25",
                "SUBST W0 LOT0", "PORT 1", "PORT 2", "PORTGROUP G1", "OBJ CJ1"), 0);
            eq = new PrilavelEquipment(EQ, gem.Config("eq13.cfg", "DEVICE 13", "PEER 12"), 0);
            // start must succeed on both links before enable is called.
            Assert.Equal(0, host.start(""));
            Assert.Equal(0, eq.start(""));
            Assert.Equal(0, host.enable((id, st, u) => 0, 0));
            Assert.Equal(0, eq.enable((id, st, u) => 0, 0));
            // These stream/function pairs are exactly the primaries that the Exchange-based tests
            // send from link 12: S3F17, F23, F25 and F27 here, and S14F9 and F11 on the next line.
            foreach (int f in new[] { 17, 23, 25, 27 }) Assert.Equal(0, eq.set_pri_msg(3, f));
            foreach (int f in new[] { 9, 11 }) Assert.Equal(0, eq.set_pri_msg(14, f));
        }

        // ---- raw primaries sent by link 12 and answered on the poll thread of link 13

        static DSHMSG Msg(int s, int f)
        {
            // The 1024-byte unmanaged buffer is freed by Exchange, so each message built with Msg
            // has to pass through Exchange exactly once.
            return new DSHMSG { stream = s, function = f, wbit = 1, buffer = Marshal.AllocHGlobal(1024) };
        }
        /// <summary>
        /// Writes a list item of n elements, and the next n items written become its members; for
        /// example, L(ref m, 2) followed by two A calls gives a two-element list.
        /// </summary>
        static void L(ref DSHMSG m, int n) { int z = 0; HSMS.D_PutItem(ref m, 0, ref z, n); }
        /// <summary>
        /// The string's length is the item's element count.
        /// </summary>
        static void A(ref DSHMSG m, string s) { HSMS.D_PutItem(ref m, 16, s, s.Length); }
        static void U1(ref DSHMSG m, int v) { HSMS.D_PutItem(ref m, 41, ref v, 1); }
        static void U4(ref DSHMSG m, int v) { HSMS.D_PutItem(ref m, 44, ref v, 1); }

        /// <summary>
        /// Installs an answer callback on link 13, sends smsg from link 12, blocks until the reply
        /// comes back, then waits up to five seconds for the callback to finish, and returns the
        /// reply.
        /// </summary>
        static DSHMSG Exchange(DSHMSG smsg, Action<uint, DSHMSG> answer)
        {
            // An exception thrown on the poll thread would not fail the test, so it is captured
            // here and checked after polling stops.
            Exception failure = null;
            DSHMSG rmsg = new DSHMSG();
            var done = new ManualResetEventSlim();
            eq.start_poll((int id, uint trid, ref DSHMSG m) => {
                // Set runs in finally so the waiting thread is released even when answer throws.
                try { answer(trid, m); } catch (Exception e) { failure = e; } finally { done.Set(); }
            });
            try {
                Assert.Equal(0, PrilavelEquipment.send_request_wait(HOST, ref smsg, ref rmsg));
                Assert.True(done.Wait(5000));
            }
            finally { eq.stop_poll(); Marshal.FreeHGlobal(smsg.buffer); }
            Assert.Null(failure);
            return rmsg;
        }

        // ---- carriers

        [Fact]
        public void CarrierIsSavedReadListedAndDeleted()
        {
            var car = new Carrier(HOST, "CAR2");
            Assert.True(car.alloc_id() >= 0);
            // The stored slots, map status, location and access status seen after Load show that
            // the setters below, called after Save, also change the stored record.
            car.init_set("CAR2", 30, "PROD", 1, 2, 0, "LP1");
            Assert.Equal(PrilavelDef.ACK_OK, car.set_car_slot(1, "W1", "M1", "S1"));
            Assert.Equal(PrilavelDef.ACK_OK, car.set_car_slot(2, "WX", "MX", "SX"));
            Assert.Equal(PrilavelDef.ACK_OK, car.set_car_slot(1, 2, "W2", "M2", "S2"));    // replaces slot 2
            Assert.Equal(PrilavelDef.ACK_NG, car.set_car_slot(5, 6, "W6", "M6", "S6"));    // would leave a gap
            Assert.Equal(0, car.Save());
            Assert.Equal(PrilavelDef.ACK_OK, car.set_acc_status(2));
            Assert.Equal(PrilavelDef.ACK_OK, car.set_state(4));
            Assert.Equal(PrilavelDef.ACK_OK, car.set_location("LP2"));
            Assert.Equal(PrilavelDef.ACK_OK, car.set_map_status(3));

            var back = new Carrier(HOST);
            Assert.Equal(PrilavelDef.ACK_OK, back.Load("CAR2"));
            // slot_count is 2: slot 1 plus slot 2 as replaced by the third set_car_slot call; the
            // refused 5-to-6 call added nothing.
            Assert.Equal((30, "PROD", 3, 2, 2, 4, "LP2", 2),
                (back.capacity, back.usage, back.map_status, back.id_status, back.acc_status, back.state, back.location, back.slot_count));
            // Index 1 is slot 2 and holds the W2 values, so the later call overwrote WX.
            Assert.Equal((2, "W2", "M2", "S2"),
                (back.slot_list[1].SlotId, back.slot_list[1].substid, back.slot_list[1].MaterialId, back.slot_list[1].location));

            var ids = new string[20];
            var names = new string[20];
            // get_id_list returns the number of ids it filled, which must equal get_id_count; 20
            // is the capacity of the arrays passed in.
            Assert.Equal(back.get_id_count(), back.get_id_list(ids, names, 20));
            Assert.Contains("CAR1", ids);
            Assert.Contains("CAR2", ids);
            Assert.Equal(0, back.delete());
            Assert.Equal(PrilavelDef.ACK_NG, back.Load("CAR2"));
        }

        [Fact]
        public void UnknownOrDoubledCarriersAreRefused()
        {
            var car = new Carrier(HOST);
            // CAR1 already exists from link 12's config, so allocating it again fails.
            Assert.True(car.alloc_id("CAR1") < 0);
            Assert.Equal(PrilavelDef.ACK_NG, car.Load("NOCAR"));
            // With no id allocated or loaded, setters return ACK_NG and delete returns a negative
            // value.
            Assert.Equal(PrilavelDef.ACK_NG, car.set_id_status(1));
            Assert.Equal(PrilavelDef.ACK_NG, car.set_usage("TEST"));
            Assert.True(car.delete() < 0);
        }

        /// <summary>
        /// Builds a four-attribute action on port 1, so list[2] is ContentMap and list[3] is
        /// SlotMap, in the order they are added; SlotMap is added by its CACTATTR value rather than
        /// by name.
        /// </summary>
        static PrilavelCarAction Action(string action, string carid)
        {
            var ca = new PrilavelCarAction(HOST, action, carid, 1);
            ca.add_para("Capacity", 25);
            ca.add_para("Usage", "PRODUCT");
            ca.add_para("ContentMap", 0);
            ca.list[2].add_content_map("LOT1", "W1");
            ca.list[2].add_content_map("LOT1", "W2");
            ca.add_para((int)CACTATTR.SLOTMAP, 0);
            ca.list[3].add_slot_map(3);
            ca.list[3].add_slot_map(1);
            return ca;
        }

        [Fact]
        public void CarrierActionIsSentAndAccepted()
        {
            var ca = Action("ProceedWithCarrier", "CAR1");
            var send = new PrilavelS3F17Send(HOST, ref ca);
            var rsp = new PrilavelCarActionRsp(9);
            int status = -1, caack = -1;
            uint upara = 0;
            // The callback receives the send status, the decoded response and the user parameter
            // 7, which is passed back unchanged as u.
            Assert.Equal(0, send.send(ref rsp, (int id, int st, ref PrilavelCarActionRsp r, uint u) => {
                status = st; caack = r.caack; upara = u; return 0;
            }, 7));
            // The callback's caack is 0 and the response holds no error entries.
            Assert.Equal((0, 0, 7u, 0), (status, caack, upara, rsp.count));
            Assert.Contains("EQ12 send S3F17 CARRIERACTION \"ProceedWithCarrier\" CARRIERSPEC \"CAR1\" PTN 1 4 attrs: " +
                "Capacity=25 Usage=\"PRODUCT\" ContentMap[2] SlotMap[2]", gem.Log());

            rsp = new PrilavelCarActionRsp(9);
            // The same send object is reused with a fresh response for the blocking variant.
            Assert.Equal(0, send.send_wait(ref rsp));
            Assert.Equal((0, 0), (rsp.caack, rsp.count));
        }

        [Fact]
        public void CarrierActionOnUnknownCarrierOrActionIsRejected()
        {
            var ca = Action("CarrierOut", "CARX");
            var rsp = new PrilavelCarActionRsp();
            Assert.Equal(0, new PrilavelS3F17Send(HOST, ref ca).send_wait(ref rsp));
            // For an unknown carrier the answer has caack 3 and one error entry, whose code is
            // also 3.
            Assert.Equal((3, 1, 3), (rsp.caack, rsp.count, rsp.list[0].errcode));
            Assert.Equal("unknown carrier CARX", rsp.list[0].errtext);

            ca = Action("Bind", "CARX");
            Assert.Equal(0, new PrilavelS3F17Send(HOST, ref ca).send_wait(ref rsp));
            // Bind on the same unknown carrier is accepted with no errors.
            Assert.Equal((0, 0), (rsp.caack, rsp.count));

            ca = Action("Fly", "CAR1");
            // An action name that is not recognized gets index -1 but is still sent; the peer
            // answers it with caack 1.
            Assert.Equal(-1, ca.caction_index);
            Assert.Equal(0, new PrilavelS3F17Send(HOST, ref ca).send_wait(ref rsp));
            Assert.Equal(1, rsp.caack);

            int called = 0;
            // While link 12 is disabled, send returns -1 and never calls the callback; finally
            // re-enables the shared link so later tests still work.
            Assert.Equal(0, host.disable(0, (id, st, u) => 0, 0));
            try {
                Assert.Equal(-1, new PrilavelS3F17Send(HOST, ref ca).send(ref rsp, (int id, int st, ref PrilavelCarActionRsp r, uint u) => {
                    called++; return 0;
                }, 0));
            }
            finally { host.enable((id, st, u) => 0, 0); }
            Assert.Equal(0, called);
        }

        [Fact]
        public void ReceivedCarrierActionIsDecodedAndAnswered()
        {
            var m = Msg(3, 17);
            // Body is a five-element list: a U4 0, the action name, the carrier id, port 2 as U1,
            // and a three-element attribute list.
            L(ref m, 5); U4(ref m, 0); A(ref m, "CarrierNotification"); A(ref m, "CAR7"); U1(ref m, 2);
            L(ref m, 3);
            L(ref m, 2); A(ref m, "Capacity"); U1(ref m, 25);
            L(ref m, 2); A(ref m, "ContentMap"); L(ref m, 2);
            L(ref m, 2); A(ref m, "LOT1"); A(ref m, "W1");
            L(ref m, 2); A(ref m, "LOT1"); A(ref m, "W2");
            L(ref m, 2); A(ref m, "SlotMap"); L(ref m, 2); U1(ref m, 3); U1(ref m, 1);
            var ca = new PrilavelCarAction(EQ);
            var rmsg = Exchange(m, (trid, smsg) => {
                Assert.Equal(0, ca.decode(ref smsg));
                // The 3 given here appears as the first item of the logged reply, followed by the
                // one added error.
                var rsp = new PrilavelCarActionRsp(3);
                rsp.add_error(7, "slot map mismatch");
                Assert.Equal(0, new PrilavelS3F18Response(EQ).response(trid, ref rsp));
            });
            // Decoding maps the action name to its constant and counts the three attributes.
            Assert.Equal(("CarrierNotification", (int)prilavel_const.CA_CarrierNotification, "CAR7", 2, 3),
                (ca.caction, ca.caction_index, ca.carid, ca.port, ca.count));
            // get_attr_pos finds an attribute by its CACTATTR kind, so the test does not depend on
            // list order.
            Assert.Equal(25, ca.list[ca.get_attr_pos((int)CACTATTR.CAPACITY)].capacity);
            var map = ca.list[ca.get_attr_pos((int)CACTATTR.CONTENTMAP)].content_map;
            Assert.Equal(new[] { "W1", "W2" }, map.subst_list);
            // Slot ids keep the order they were sent in, 3 then 1.
            Assert.Equal(new[] { 3, 1 }, ca.list[ca.get_attr_pos((int)CACTATTR.SLOTMAP)].slot_map.slotid_list);
            Assert.Equal(18, rmsg.function);
            Assert.Contains("S3F18 trid", gem.Log());
            Assert.Contains("<L2 <U 3> <L1 <L2 <U 7> <A \"slot map mismatch\">>>>", gem.Log());
        }

        // ---- ports

        [Fact]
        public void PortActionsAreSentAndAccepted()
        {
            var group = new PrilavelPortGroupAction(HOST, "ChangeServiceStatus", "G1");
            group.add_para("ServiceStatus", "IN SERVICE");
            group.add_para("Reason", "PM");
            var rsp = new PrilavelPortActionRsp(9);
            int caack = -1;
            uint upara = 0;
            Assert.Equal(0, new PrilavelS3F23Send(HOST, ref group).send(ref rsp, (int id, int st, ref PrilavelPortActionRsp r, uint u) => {
                caack = r.caack; upara = u; return 0;
            }, 5));
            Assert.Equal((0, 5u), (caack, upara));
            Assert.Contains("EQ12 send S3F23 PGRPACTION \"ChangeServiceStatus\" PORTGRPNAME \"G1\" 2 params: " +
                "ServiceStatus=\"IN SERVICE\" Reason=\"PM\"", gem.Log());

            var act = new PrilavelPortAction(HOST, "ReserveAtPort", 2);
            act.add_para("Reserved", "TRUE");
            // Pinned so that the address passed to add_para stays fixed; the log check below shows
            // the byte 4 was sent as Slots=4.
            var one = GCHandle.Alloc(new byte[] { 4 }, GCHandleType.Pinned);
            act.add_para("Slots", PrilavelFmt.I1U, 1, one.AddrOfPinnedObject());
            one.Free();
            var send25 = new PrilavelS3F25Send(HOST, ref act);
            Assert.Equal(0, send25.send(ref rsp, (int id, int st, ref PrilavelPortActionRsp r, uint u) => {
                caack = r.caack; upara = u; return 0;
            }, 6));
            Assert.Equal((0, 6u), (caack, upara));
            Assert.Equal(0, send25.send_wait(ref rsp));
            Assert.Equal(0, rsp.caack);
            Assert.Contains("EQ12 send S3F25 PORTACTION \"ReserveAtPort\" PTN 2 2 params: Reserved=\"TRUE\" Slots=4", gem.Log());

            var access = new PrilavelPortAccess(HOST, 1);
            access.add_port(1);
            access.add_port(2);
            var arsp = new PrilavelPortAccessRsp(9, 0);
            Assert.Equal(0, new PrilavelS3F27Send(HOST, ref access).send(ref arsp, (int id, int st, ref PrilavelPortAccessRsp r, uint u) => {
                caack = r.caack; upara = u; return 0;
            }, 8));
            // count 0 means the answer listed no failing ports.
            Assert.Equal((0, 8u, 0), (caack, upara, arsp.count));
            Assert.Contains("EQ12 send S3F27 ACCESSMODE 1 2 ports: 1 2", gem.Log());
        }

        [Fact]
        public void PortActionsOnUnknownPortsAreRejected()
        {
            var group = new PrilavelPortGroupAction(HOST, "ChangeServiceStatus", "G9");
            var rsp = new PrilavelPortActionRsp();
            Assert.Equal(0, new PrilavelS3F23Send(HOST, ref group).send_wait(ref rsp));
            // Unknown groups and ports are answered with caack 3 and one error entry naming them.
            Assert.Equal((3, 1, "unknown port group G9"), (rsp.caack, rsp.count, rsp.list[0].errtext));

            var act = new PrilavelPortAction(HOST, "ReserveAtPort", 9);
            Assert.Equal(0, new PrilavelS3F25Send(HOST, ref act).send_wait(ref rsp));
            Assert.Equal((3, 1, "unknown port 9"), (rsp.caack, rsp.count, rsp.list[0].errtext));

            var access = new PrilavelPortAccess(HOST, 0);
            access.add_port(1);
            access.add_port(9);
            var arsp = new PrilavelPortAccessRsp();
            Assert.Equal(0, new PrilavelS3F27Send(HOST, ref access).send_wait(ref arsp));
            // Only port 9 is reported for the list 1 and 9, with error code 3.
            Assert.Equal((3, 1, 9, 3), (arsp.caack, arsp.count, arsp.list[0].port, arsp.list[0].errcode));

            // With port 0 appended, the list is 1, 9, 0, and send_wait itself returns a negative
            // value instead of an answer with a caack.
            access.add_port(0);
            Assert.True(new PrilavelS3F27Send(HOST, ref access).send_wait(ref arsp) < 0);
        }

        [Fact]
        public void ReceivedPortActionsAreDecodedAndAnswered()
        {
            var m = Msg(3, 23);
            // Body: action, group name, then a two-element parameter list, each parameter being a
            // name/value pair.
            L(ref m, 3); A(ref m, "ChangeAccess"); A(ref m, "G2"); L(ref m, 2);
            L(ref m, 2); A(ref m, "AccessMode"); U1(ref m, 1);
            L(ref m, 2); A(ref m, "Note"); A(ref m, "ALL");
            var group = new PrilavelPortGroupAction(EQ);
            Exchange(m, (trid, smsg) => {
                Assert.Equal(0, group.decode(ref smsg));
                var rsp = new PrilavelPortActionRsp(0);
                Assert.Equal(0, new PrilavelS3F24Response(EQ).response(trid, ref rsp));
            });
            // size is the value's element count, 3 for "ALL".
            Assert.Equal(("ChangeAccess", "G2", 2, "Note", 3), (group.action, group.group_name, group.count, group.list[1].name, group.list[1].size));
            // Parameter values are raw pointers; the U1 value is read back as a single byte.
            Assert.Equal(1, Marshal.ReadByte(group.list[0].value));

            m = Msg(3, 25);
            L(ref m, 3); A(ref m, "CancelReservationAtPort"); U1(ref m, 4); L(ref m, 1);
            L(ref m, 2); A(ref m, "Reason"); A(ref m, "PM");
            var act = new PrilavelPortAction(EQ);
            Exchange(m, (trid, smsg) => {
                Assert.Equal(0, act.decode(ref smsg));
                var rsp = new PrilavelPortActionRsp(2);
                rsp.add_error(1, "busy");
                Assert.Equal(0, new CarrierActionResponse(EQ).response(trid, ref rsp));
            });
            // An ASCII parameter value is read back through its pointer as an ANSI string.
            Assert.Equal(("CancelReservationAtPort", 4, 1, "PM"), (act.action, act.port, act.count, Marshal.PtrToStringAnsi(act.list[0].value)));

            m = Msg(3, 27);
            // Body: access mode 1, then a list of ports 3 and 4.
            L(ref m, 2); U1(ref m, 1); L(ref m, 2); U1(ref m, 3); U1(ref m, 4);
            var access = new PrilavelPortAccess(EQ);
            Exchange(m, (trid, smsg) => {
                Assert.Equal(0, access.decode(ref smsg));
                var rsp = new PrilavelPortAccessRsp(3, 0);
                // The logged reply shows each error entry as a three-element list: port 4, code 2
                // and the text.
                rsp.add_error(4, 2, "port 4 busy");
                Assert.Equal(0, new PrilavelS3F28Response(EQ).response(trid, ref rsp));
            });
            Assert.Equal(1, access.mode);
            Assert.Equal(new[] { 3, 4 }, access.port_list);
            // The log is read once and reused for the three checks.
            string log = gem.Log();
            Assert.Contains("S3F24 trid", log);
            Assert.Contains("<L2 <U 2> <L1 <L2 <U 1> <A \"busy\">>>>", log);
            Assert.Contains("<L2 <U 3> <L1 <L3 <U 4> <U 2> <A \"port 4 busy\">>>>", log);
        }

        // ---- substrates

        [Fact]
        public void SubstrateIsSetReadListedAndDeleted()
        {
            var sub = new PrilavelSubst(HOST);
            Assert.True(sub.alloc_id("W5") >= 0);
            sub.init_set("W5", "ACQ5", "LOT5", "CAR1.01", "CAR1", "CAR2", "B1", "3", 1, 2, 3, 4, 5, 6, 7);
            // An empty out time is stored for the current location, PM1.
            sub.add_loc_hist("LP1", "20240101120000", "20240101120500");
            sub.add_loc_hist("PM1", "20240101120600", "");
            Assert.Equal(0, sub.set());

            var back = new PrilavelSubst(HOST);
            Assert.Equal(0, back.get("W5"));
            Assert.Equal(("W5", "ACQ5", "LOT5", "CAR1.01", "CAR1", "CAR2", "B1", "3"),
                (back.substid, back.acquired_id, back.lot_id, back.location, back.source, back.destination, back.batch_location, back.pos_in_batch));
            // Each number passed to init_set comes back in the field at the same position, 1
            // through 7.
            Assert.Equal((1, 2, 3, 4, 5, 6, 7), (back.id_status, back.material_status, back.proc_state, back.state, back.loc_state, back.usage, back.type));
            Assert.Equal(2, back.hist_count);
            Assert.Equal(("PM1", "20240101120600"), (back.hist_list[1].location, back.hist_list[1].time_in));

            var ids = new string[20];
            var names = new string[20];
            Assert.Equal(back.get_id_count(), back.get_id_list(ids, names, 20));
            Assert.Contains("W0", ids);
            Assert.Contains("W5", ids);
            Assert.Equal(0, back.delete());
            // After delete, get reports -1 for the id.
            Assert.Equal(-1, back.get("W5"));
        }

        [Fact]
        public void UnknownOrDoubledSubstratesAreRefused()
        {
            var sub = new PrilavelSubst(HOST);
            // W0 already exists from link 12's config.
            Assert.True(sub.alloc_id("W0") < 0);
            Assert.Equal(-1, sub.get("NOSUB"));
            Assert.True(sub.delete("NOSUB") < 0);
            // A substrate with an empty id cannot be stored.
            Assert.Equal(-1, new PrilavelSubst(HOST, "").set());
        }

        // ---- objects (S14)

        static PrilavelCj Job(string cjid)
        {
            // The job carries three attributes of different kinds, a string, a text list and a
            // number, and later tests index them in that order.
            var cj = new PrilavelCj(HOST);
            cj.init_set(cjid, "CJ:" + cjid, "ControlJob");
            var plan = new PrilavelCjAttr(prilavel_const.EN_DataCollectionPlan);
            plan.set_string("PLAN1");
            cj.add_attr(ref plan);
            var input = new PrilavelCjAttr(prilavel_const.EN_CarrierInputSpec);
            input.text_list.add_text("CAR1");
            input.text_list.add_text("CAR2");
            cj.add_attr(ref input);
            var order = new PrilavelCjAttr(prilavel_const.EN_ProcessingOrderMgmt);
            order.set_num(2);
            cj.add_attr(ref order);
            return cj;
        }

        [Fact]
        public void ObjectIsSentAndItsAttributesComeBack()
        {
            var cj = Job("CJ1");
            var send = new PrilavelS14F11Send(HOST, ref cj);
            // The cast selects the constructor that takes a PrilavelCj.
            var rsp = new PrilavelS14Rsp((PrilavelCj)null, 9);
            int objack = -1;
            uint upara = 0;
            Assert.Equal(0, send.send(ref rsp, (int id, int st, ref PrilavelS14Rsp r, uint u) => {
                objack = r.objack; upara = u; return 0;
            }, 3));
            // The answer carries back all three attributes in the order they were sent.
            Assert.Equal((0, 3u, 3), (objack, upara, rsp.cj_class.attr_count));
            Assert.Equal("PLAN1", rsp.cj_class.attr_list[0].str_data);
            Assert.Equal("CAR2", rsp.cj_class.attr_list[1].text_list.text_list[1]);
            Assert.Equal(2, rsp.cj_class.attr_list[2].num_data);
            Assert.Contains("EQ12 send S14F11 OBJSPEC \"CJ:CJ1\" OBJID \"CJ1\" 3 attrs: DataCollectionPlan CarrierInputSpec " +
                "ProcessingOrderMgmt", gem.Log());

            cj = Job("CJ9");
            // Here the object is passed to send_wait instead of the constructor; CJ9 is unknown to
            // link 13, which answers with objack 1 and one error.
            Assert.Equal(0, new PrilavelS14F11Send(HOST).send_wait(ref cj, ref rsp));
            Assert.Equal((1, 1, "unknown object CJ9"), (rsp.objack, rsp.count, rsp.list[0].errtext));
        }

        [Fact]
        public void ReceivedObjectRequestsAreDecodedAndAnswered()
        {
            var m = Msg(14, 9);
            // Body: object spec, object type, then a two-element attribute list whose first entry
            // is ObjID.
            L(ref m, 3); A(ref m, "CJ:CJ5"); A(ref m, "ControlJob"); L(ref m, 2);
            L(ref m, 2); A(ref m, "ObjID"); A(ref m, "CJ5");
            L(ref m, 2); A(ref m, "CarrierInputSpec"); L(ref m, 2); A(ref m, "CAR1"); A(ref m, "CAR3");
            var cj = new PrilavelCj(EQ);
            Exchange(m, (trid, smsg) => {
                Assert.Equal(0, cj.decode(ref smsg));
                var rsp = new PrilavelS14Rsp(cj, 0);
                Assert.Equal(0, new ObjectErrorResponse(EQ).response(trid, ref rsp));
            });
            // cjid comes from the ObjID attribute, which also counts toward attr_count.
            Assert.Equal(("CJ5", "CJ:CJ5", "ControlJob", 2), (cj.cjid, cj.objspec, cj.objtype, cj.attr_count));
            Assert.Equal(new[] { "CAR1", "CAR3" }, cj.attr_list[1].text_list.text_list);
            // The logged reply repeats the object spec and attributes, followed by status 0 with
            // an empty error list.
            Assert.Contains("<L3 <A \"CJ:CJ5\"> <L2 <L2 <A \"ObjID\"> <A \"CJ5\">> <L2 <A \"CarrierInputSpec\"> " +
                "<L2 <A \"CAR1\"> <A \"CAR3\">>>> <L2 <U 0> <L0>>>", gem.Log());

            m = Msg(14, 11);
            // This body has no object type and only the ObjID attribute.
            L(ref m, 2); A(ref m, "CJ:CJ6"); L(ref m, 1);
            L(ref m, 2); A(ref m, "ObjID"); A(ref m, "CJ6");
            Exchange(m, (trid, smsg) => {
                Assert.Equal(0, cj.decode(ref smsg));
                var rsp = new PrilavelS14Rsp(cj, 1);
                rsp.add_error(3, "no such job");
                Assert.Equal(0, new PrilavelS14F12Response(EQ).response(trid, ref rsp));
            });
            // Decoding into the same object replaces the earlier result, so attr_count is 1 rather
            // than 2.
            Assert.Equal(("CJ6", 1), (cj.cjid, cj.attr_count));
            Assert.Contains("<L2 <L1 <L2 <A \"ObjID\"> <A \"CJ6\">>> <L2 <U 1> <L1 <L2 <U 3> <A \"no such job\">>>>>", gem.Log());
        }
    }
}
