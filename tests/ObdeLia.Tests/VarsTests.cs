/*
 * Exercises how status variables, equipment constants, data values and limits configured for
 * device 6 are read, set, validated and exchanged through S1F11, S2F13, S2F15, S2F29, S2F45 and
 * S2F47 messages. The constructor builds and starts one equipment instance, kept in a static
 * field, so every test works on the same engine state. Tests check return codes, the reply
 * structures filled by each send, and lines the fixture writes to its log. Two tests start a
 * second link, device 7, to check per-link limit event monitors and to answer a hand-built S2F45
 * with an S2F46.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using ObdeLia;
using Xunit;
using HSMS = SsDotNet35.SsDotNet35;

namespace ObdeLia.Tests
{
    /// <summary>
    /// Tests in one xUnit collection share its fixture and do not run in parallel with each other,
    /// which these tests need because they all change the same device's variables.
    /// </summary>
    [Collection("gem")]
    public class VarsTests
    {
        /// <summary>
        /// EQ is passed both to the equipment constructor and to every per-variable object; PEER
        /// matches the "PEER 7" line in device 6's configuration.
        /// </summary>
        const int EQ = 6, PEER = 7;
        /// <summary>
        /// Static because xUnit creates a new class instance for every test; the null check in the
        /// constructor then configures and starts device 6 only on the first construction.
        /// </summary>
        static PrilavelEquipment eq;
        /// <summary>
        /// The shared fixture, used to build configurations for the devices and to read the log
        /// that the send paths are asserted against.
        /// </summary>
        readonly EngineFixture gem;

        public VarsTests(EngineFixture gem)
        {
            this.gem = gem;
            if (eq != null) return;
            // Each line gives kind, id, format, name and initial value, then optional minimum,
            // maximum and units; an L entry lists member ids separated by commas. The set holds 4
            // SVs, 4 ECs and 13 DVs, 21 variables in all, which later counts rely on.
            eq = new PrilavelEquipment(EQ, gem.Config("vars6.cfg", "DEVICE 6", "PEER 7",
                "SV 1001 F8 Temperature 25.5 0 100 degC", "SV 1002 A Recipe RCP1",
                "SV 1003 U4 Count 7 0 1000 pcs", "SV 1004 L Pair 1001,1003",
                "EC 2001 U4 Speed 10 0 100 rpm", "EC 2002 A Mode AUTO", "EC 2003 F4 Gain 1.5 0 10",
                "EC 2004 L Both 2001,2003",
                "DV 3001 I2 Offset -5 -100 100 mm", "DV 3002 L Group 3001,1001", "DV 3101 B Bits 0",
                "DV 3102 BOOLEAN Flag 0", "DV 3103 I1 Small 0", "DV 3104 I4 Int 0", "DV 3105 I8 Long 0",
                "DV 3106 U1 Byte 0", "DV 3107 U2 Word 0", "DV 3108 U8 Big 0", "DV 3109 J Kana x",
                "DV 3110 F4 Ratio 0", "DV 3111 A Text x"), 0);
            // Both start and enable must return 0; the callback handed to enable returns 0
            // whatever it is passed.
            Assert.Equal(0, eq.start(""));
            Assert.Equal(0, eq.enable((id, st, u) => 0, 0));
        }

        /// <summary>
        /// Wraps a native value pointer so it can be read as a typed field; the format argument
        /// decides how the bytes at p are read.
        /// </summary>
        static PrilavelPtrToData Data(IntPtr p, int format) { return new PrilavelPtrToData(p, format); }

        [Fact]
        public void StatusVariablesAreReadSetListedAndNamedByS1F11()
        {
            var sv = new StatusVariable(EQ, 1001);
            Assert.True(sv.valid);
            Assert.Equal(("Temperature", PrilavelDef.F_DOUBLE, "degC"), (sv.name, sv.format, sv.units));
            Assert.Equal(100.0, Data(sv.max_value, sv.format).Float64Value);
            // 30.25 lies inside the configured range of 0 to 100, so set_value returns 0.
            Assert.Equal(0, sv.set_value(30.25));
            // Reading through a fresh object shows the value is held by the engine rather than
            // only by sv.
            Assert.Equal(30.25, Data(new StatusVariable(EQ, 1001).value, PrilavelDef.F_DOUBLE).Float64Value);
            Assert.Equal(0, sv.check_value(99.0));

            var list = new StatusVariable(EQ, 1004);
            // Members come back in the order written in the configuration, "1001,1003".
            Assert.Equal(new uint[] { 1001, 1003 }, list.list_vid_list);
            Assert.Equal(new[] { "Temperature", "Count" }, list.list_vname_list);

            // Counts status variables only: 4, although 21 variables are configured.
            Assert.Equal(4, sv.get_id_count());
            var ids = new uint[4];
            var names = new string[4];
            // The ids come back in ascending order, and names is filled in parallel, so names[1]
            // belongs to 1002.
            Assert.Equal(4, sv.get_id_list(ids, names, 4));
            Assert.Equal(new uint[] { 1001, 1002, 1003, 1004 }, ids);
            Assert.Equal("Recipe", names[1]);

            var s1f11 = new PrilavelS1F11Send(EQ);
            // The VIDs are added out of id order to show that the reply keeps the request order.
            s1f11.add_vid(1003);
            s1f11.add_vid(1001);
            var rsp = new PrilavelSV_NameList();
            int status = -1;
            uint upara = 0;
            // The last argument, 5, comes back to the callback as u; status and upara record what
            // the callback received.
            Assert.Equal(0, s1f11.send(ref rsp, (int id, int st, ref PrilavelSV_NameList l, uint u) => { status = st; upara = u; return 0; }, 5));
            Assert.Equal((0, 5u, 2), (status, upara, rsp.count));
            Assert.Equal(new[] { "Count", "Temperature" }, rsp.list.Select(n => n.name));
            Assert.Equal(new[] { "pcs", "degC" }, rsp.list.Select(n => n.units));
            Assert.Contains("EQ6 send S1F11 2 SVIDs 1003 1001", gem.Log());

            var all = new PrilavelSV_NameList();
            // After clear the request holds no VIDs, and the reply then covers all 4 status
            // variables in id order.
            s1f11.clear();
            Assert.Equal(0, s1f11.send_wait(ref all));
            Assert.Equal(new uint[] { 1001, 1002, 1003, 1004 }, all.list.Select(n => n.vid));
        }

        [Fact]
        public void StatusVariableRulesRejectUnknownIdsWrongTypesAndValuesOutOfRange()
        {
            var unknown = new StatusVariable(EQ, 9999);
            Assert.False(unknown.valid);
            // An unknown id is refused with ACK_NG rather than a negative code.
            Assert.Equal(PrilavelDef.ACK_NG, unknown.set_value(1.0));
            Assert.False(new StatusVariable(EQ, 3001).valid);      // a data value, not a status variable

            var sv = new StatusVariable(EQ, 1001);
            // There is no conversion from int to an F8 variable, so set_value refuses it.
            Assert.Equal(PrilavelDef.ACK_NG, sv.set_value(5));      // an int for an F8 variable
            // 150 is above the configured maximum of 100, so the check returns a negative value.
            Assert.True(sv.check_value(150.0) < 0);

            var s1f11 = new PrilavelS1F11Send(EQ);
            s1f11.add_vid(9999);
            var rsp = new PrilavelSV_NameList();
            Assert.Equal(0, s1f11.send_wait(ref rsp));
            // An unknown VID still gets a reply entry carrying its id and an empty name, so the
            // reply lines up with the request.
            Assert.Equal((9999u, ""), (rsp.list[0].vid, rsp.list[0].name));
        }

        [Fact]
        public void EquipmentConstantsAreReadByS2F13SetByS2F15AndNamedByS2F29()
        {
            var ec = new PrilavelEC(EQ);
            Assert.Equal(4, ec.get_id_count());

            var s2f15 = new PrilavelS2F15Send(EQ);
            // Each entry gives the constant's id, a format, a count of 1 and a native pointer to
            // the value made by DataToPtr.
            s2f15.add_v_info(2001, PrilavelFmt.I4U, 1, PrilavelLib.DataToPtr(20));
            s2f15.add_v_info(2003, PrilavelFmt.F, 1, PrilavelLib.DataToPtr(2.5f));
            int eac = -1, acked = -1;
            // The callback receives the acknowledgement code by reference and returns st; eac and
            // acked both being 0 shows both values were accepted.
            Assert.Equal(0, s2f15.Send(ref eac, (int id, int st, ref int a, uint u) => { acked = a; return st; }, 0));
            Assert.Equal((0, 0), (eac, acked));
            Assert.Contains("EQ6 send S2F15 2 ECs 2001 <U 20> 2003 <F 2.5> EAC 0", gem.Log());

            var s2f13 = new PrilavelS2F13Send(EQ);
            // 2002 is requested before 2001, and the reply follows that order.
            s2f13.add_vid(2002);
            s2f13.add_vid(2001);
            var values = new PrilavelV_ValueList();
            int status = -1;
            Assert.Equal(0, s2f13.send(ref values, (int id, int st, ref PrilavelV_ValueList l, uint u) => { status = st; return 0; }, 0));
            Assert.Equal((0, 2), (status, values.count));
            Assert.Equal("AUTO", Data(values.list[0].value, values.list[0].format).s_str);
            // 20 is the value written by the S2F15 above, so this read depends on that earlier
            // step in the same test.
            Assert.Equal(20u, Data(values.list[1].value, values.list[1].format).UInt32Value);
            Assert.Contains("EQ6 send S2F13 2 ECIDs 2002 2001", gem.Log());
            Assert.Equal(0, s2f13.send_wait(ref values));            // into the list already filled
            // The count stays 2 rather than 4, so a reply into a filled list replaces its entries
            // instead of appending to them.
            Assert.Equal((2, 2002u, 2001u), (values.count, values.list[0].vid, values.list[1].vid));

            var every = new PrilavelS2F13Send(EQ);
            var all = new PrilavelV_ValueList();
            // A request with no ids returns every equipment constant in id order.
            Assert.Equal(0, every.send(ref all, (int id, int st, ref PrilavelV_ValueList l, uint u) => 0, 0));
            Assert.Equal(new uint[] { 2001, 2002, 2003, 2004 }, all.list.Select(v => v.vid));
            // 2.5 is the value written to 2003 by the S2F15 earlier in this test.
            Assert.Equal(2.5f, Data(all.list[2].value, PrilavelFmt.F).Float32Value);
            Assert.Contains("EQ6 send S2F13 4 ECIDs 2001 2002 2003 2004", gem.Log());

            var s2f29 = new PrilavelS2F29Send(EQ);
            s2f29.add_vid(2001);
            s2f29.add_vid(2002);
            var names = new PrilavelEC_NameList();
            // Returning st + 1 into status makes the assertion below prove that the callback ran
            // with st 0, since status was already 0 from the S2F13 callback.
            Assert.Equal(0, s2f29.send(ref names, (int id, int st, ref PrilavelEC_NameList l, uint u) => { status = st + 1; return 0; }, 0));
            Assert.Equal((1, 2), (status, names.count));
            var speed = names.list[0];
            Assert.Equal(("Speed", "rpm", PrilavelFmt.I4U), (speed.name, speed.units, speed.format));
            // Minimum, maximum and default come from "EC 2001 U4 Speed 10 0 100 rpm": 0, 100 and
            // 10.
            Assert.Equal((0u, 100u, 10u), (Data(speed.ecmin, 44).UInt32Value, Data(speed.ecmax, 44).UInt32Value, Data(speed.ecdef, 44).UInt32Value));
            Assert.Equal("Mode", names.list[1].name);
            // Once cleared, the request names all 4 constants, so the count rises from 2 to 4.
            s2f29.clear();
            Assert.Equal(0, s2f29.send_wait(ref names));
            Assert.Equal(4, names.count);
        }

        [Fact]
        public void EquipmentConstantRulesRejectUnknownIdsAndValuesOutOfRange()
        {
            int eac = -1;
            var unknown = new PrilavelS2F15Send(EQ);
            unknown.add_v_info(2999, PrilavelFmt.I4U, 1, PrilavelLib.DataToPtr(1));
            Assert.Equal(0, unknown.send_wait(ref eac));
            // An unknown constant id yields EAC 1.
            Assert.Equal(1, eac);
            var range = new PrilavelS2F15Send(EQ);
            range.add_v_info(2003, PrilavelFmt.F, 1, PrilavelLib.DataToPtr(50f));
            Assert.Equal(0, range.send_wait(ref eac));
            // 50 is above 2003's maximum of 10, so the reply carries EAC 3 and the log records the
            // refused value.
            Assert.Equal(3, eac);
            Assert.Contains("EQ6 send S2F15 1 ECs 2003 <F 50> EAC 3", gem.Log());

            var s2f13 = new PrilavelS2F13Send(EQ);
            s2f13.add_vid(2999);
            s2f13.add_vid(2003);
            var values = new PrilavelV_ValueList();
            Assert.Equal(0, s2f13.send_wait(ref values));
            // An unknown ECID gets an entry of size 0 instead of an error.
            Assert.Equal(0, values.list[0].size);
            // The refused 50 was not stored; the bound of 10 holds whichever earlier value 2003
            // has.
            Assert.True(Data(values.list[1].value, PrilavelFmt.F).Float32Value < 10f);

            var s2f29 = new PrilavelS2F29Send(EQ);
            s2f29.add_vid(2999);
            var names = new PrilavelEC_NameList();
            Assert.Equal(0, s2f29.send_wait(ref names));
            // As with S1F11, an unknown id comes back with its id and an empty name.
            Assert.Equal((2999u, ""), (names.list[0].vid, names.list[0].name));
        }

        [Fact]
        public void DataValuesAndVariablesKeepEachFormat()
        {
            var dv = new PrilavelDV(EQ, 3001);
            // -5 is the initial value from the configuration line for 3001.
            Assert.Equal(("Offset", "mm", -5), (dv.name, dv.units, (int)Data(dv.value, dv.format).Int16Value));
            Assert.Equal(0, dv.set_value((short)-42));
            Assert.Equal(-42, Data(new PrilavelDV(EQ, 3001).value, PrilavelFmt.I2).Int16Value);
            // 50 lies inside 3001's range of -100 to 100.
            Assert.Equal(0, dv.check_value((short)50));
            Assert.Equal(13, dv.get_id_count());
            // EquipmentVariable without an id counts all kinds: 4 SVs, 4 ECs and 13 DVs make 21.
            Assert.Equal(21, new EquipmentVariable(EQ).get_id_count());
            var ids = new uint[13];
            Assert.Equal(13, dv.get_id_list(ids, new string[13], 13));
            // The last of the 13 data value ids in ascending order is 3111.
            Assert.Equal(3111u, ids[12]);
            var group = new PrilavelDV(EQ, 3002);
            // A data value list may name a status variable: 3002 groups 3001 and 1001.
            Assert.Equal(new[] { "Offset", "Temperature" }, group.list_vname_list);

            // Each set passes the C# type that matches the configured format: byte for B and U1,
            // sbyte for I1, long for I8, ulong for U8, and so on.
            Assert.Equal(0, new EquipmentVariable(EQ, 3101).set_value((byte)0xA5));
            Assert.Equal(0, new EquipmentVariable(EQ, 3102).set_value(true));
            Assert.Equal(0, new EquipmentVariable(EQ, 3102).check_value(true));
            Assert.Equal(0, new EquipmentVariable(EQ, 3103).set_value((sbyte)-7));
            Assert.Equal(0, new EquipmentVariable(EQ, 3104).set_value(-70000));
            Assert.Equal(0, new EquipmentVariable(EQ, 3105).set_value(-5000000000L));
            Assert.Equal(0, new EquipmentVariable(EQ, 3106).set_value((byte)200));
            Assert.Equal(0, new EquipmentVariable(EQ, 3107).set_value((ushort)60000));
            // 18000000000000000000 is beyond the range of long, so it checks that U8 keeps the
            // full unsigned range.
            Assert.Equal(0, new EquipmentVariable(EQ, 3108).set_value(18000000000000000000UL));
            Assert.Equal(0, new EquipmentVariable(EQ, 3109).set_value("kana"));
            Assert.Equal(0, new EquipmentVariable(EQ, 3110).set_value(0.75f));
            Assert.Equal(0, new EquipmentVariable(EQ, 3111).set_value("text"));
            // 1003 is a status variable set through EquipmentVariable, and 4000000000 needs a uint
            // because it is beyond the range of int.
            Assert.Equal(0, new EquipmentVariable(EQ, 1003).set_value(4000000000u));

            var items = new PrilavelDataItemList();
            foreach (uint vid in new uint[] { 3101, 3102, 3103, 3104, 3105, 3106, 3107, 3108, 3109, 3110, 3111, 1003, 3002 }) {
                var v = new EquipmentVariable(EQ, vid);
                // Each entry records the variable's format, size and native value pointer.
                items.add_data(v.format, v.size, v.value);
            }
            var copy = new PrilavelDataItemList();
            items.copy(ref copy);
            // Every read below goes through copy, after the original list has been disposed.
            items.Dispose();
            Func<int, PrilavelPtrToData> d = i => Data(copy.data_list[i].value, copy.data_list[i].format);
            Assert.Equal(0xA5, d(0).UInt8Value);
            Assert.True(d(1).b_bool);
            Assert.Equal(-7, d(2).Int8Value);
            Assert.Equal(-70000, d(3).Int32Value);
            Assert.Equal(-5000000000L, d(4).Int64Value);
            Assert.Equal(200, d(5).UInt8Value);
            Assert.Equal(60000, d(6).UInt16Value);
            Assert.Equal(18000000000000000000UL, d(7).UInt64Value);
            // The size of a string entry is its length: "kana" gives 4.
            Assert.Equal(("kana", 4), (d(8).s_str, copy.data_list[8].size));
            Assert.Equal(0.75f, d(9).Float32Value);
            Assert.Equal("text", d(10).s_str);
            Assert.Equal(4000000000u, d(11).UInt32Value);
            // The list entry keeps format L; the number it reads back, 2, matches the two members
            // of 3002.
            Assert.Equal((PrilavelFmt.L, 2), (copy.data_list[12].format, d(12).Int32Value));

            var both = new PrilavelS2F13Send(EQ);
            both.add_vid(2004);
            var values = new PrilavelV_ValueList();
            Assert.Equal(0, both.send_wait(ref values));
            // A list constant comes back with its members nested in v_L_list, each keeping its own
            // id and format.
            var nested = values.list[0].v_L_list;
            Assert.Equal(new uint[] { 2001, 2003 }, nested.list.Select(v => v.vid));
            Assert.Equal(PrilavelFmt.F, nested.list[1].format);
        }

        [Fact]
        public void DataValueRulesRejectUnknownIdsWrongTypesAndValuesOutOfRange()
        {
            var unknown = new PrilavelDV(EQ, 3999);
            Assert.False(unknown.valid);
            // Data value rules answer -1 where status variables answer ACK_NG.
            Assert.Equal(-1, unknown.set_value((short)1));
            Assert.False(new PrilavelDV(EQ, 1001).valid);           // a status variable, not a data value
            Assert.Equal(-1, new EquipmentVariable(EQ, 3999).set_value(1));
            var dv = new PrilavelDV(EQ, 3001);
            // A double does not match an I2 data value, so it is refused.
            Assert.Equal(-1, dv.set_value(1.5));                     // a double for an I2 value
            // 500 is outside 3001's range of -100 to 100.
            Assert.True(dv.check_value((short)500) < 0);
            // A short is refused for an I4 variable, so a narrower integer type is not widened.
            Assert.Equal(-1, new EquipmentVariable(EQ, 3104).set_value((short)1));
        }

        [Fact]
        public void LimitsAreSetReadBackAndExchangedByS2F45AndS2F47()
        {
            var limit = new PrilavelLimit(EQ, 1003);
            // The arguments are limit id, upper bound and lower bound: limit 1 spans 60 to 80 and
            // limit 2 spans 400 to 500.
            limit.add_limitid(1, PrilavelLib.DataToPtr(80), PrilavelLib.DataToPtr(60));
            limit.add_limitid(2, PrilavelLib.DataToPtr(500), PrilavelLib.DataToPtr(400));
            Assert.Equal(0, limit.set());
            var back = new PrilavelLimit(EQ);
            Assert.Equal(0, back.get(1003));
            Assert.Equal(new[] { 1, 2 }, back.id_list);
            // lower_db[1] belongs to limit id 2, whose lower bound is 400.
            Assert.Equal(400u, Data(back.lower_db[1], 44).UInt32Value);
            Assert.NotNull(new EquipmentVariable(EQ, 1003).limit);

            var s2f47 = new PrilavelS2F47Send(EQ);
            s2f47.add_vid(1003);
            s2f47.add_vid(9999);
            var rsp = new PrilavelS2F48LimitRspList(EQ);
            int status = -1;
            Assert.Equal(0, s2f47.Send(ref rsp, (int id, int st, ref PrilavelS2F48LimitRspList l, uint u) => { status = st; return 0; }, 0));
            Assert.Equal((0, 2), (status, rsp.count));
            // For 1003 the reply gives its units, 2 limits and limit_max 1000, the maximum
            // configured for Count.
            Assert.Equal(("pcs", 2, 1000u), (rsp.list[0].units, rsp.list[0].count, Data(rsp.list[0].limit_max, 44).UInt32Value));
            Assert.Equal(80u, Data(rsp.list[0].upper_db[0], 44).UInt32Value);
            // The unknown VID 9999 is listed with no limits.
            Assert.Equal(0, rsp.list[1].count);
            Assert.Contains("EQ6 send S2F47 2 VIDs 1003 9999", gem.Log());

            var bad = new PrilavelLimit(EQ, 1003);
            // Limit 3 has an upper bound of 10 below its lower bound of 20; limit 4's upper bound
            // of 2000 is above the configured maximum of 1000.
            bad.add_limitid(3, PrilavelLib.DataToPtr(10), PrilavelLib.DataToPtr(20));
            bad.add_limitid(4, PrilavelLib.DataToPtr(2000), PrilavelLib.DataToPtr(900));
            var temp = new PrilavelLimit(EQ, 1001);
            temp.add_limitid(1, PrilavelLib.DataToPtr(50.0), PrilavelLib.DataToPtr(40.0));
            var s2f45 = new PrilavelS2F45Send(EQ);
            var request = new PrilavelLimitList(EQ);
            request.add_limit(ref temp);
            request.add_limit(ref bad);
            s2f45.set_list(ref request);
            var acks = new PrilavelLimitRspList();
            Assert.Equal(0, s2f45.send(ref acks, (int id, int st, ref PrilavelLimitRspList l, uint u) => { status = st + 1; return 0; }, 0));
            // VLAACK 1 and a single entry show that the reply lists only the VID whose limits were
            // refused.
            Assert.Equal((1, 1, 1), (status, acks.vlaack, acks.count));
            Assert.Equal((1003u, 4), (acks.list[0].vid, acks.list[0].lvack));
            Assert.Equal(new[] { 3, 4 }, acks.list[0].limit_id);
            // Per-limit codes follow limit_id: limit 3, with upper below lower, gets 5; limit 4,
            // above the maximum, gets 3.
            Assert.Equal(new[] { 5, 3 }, acks.list[0].limitack);
            Assert.Contains("EQ6 send S2F45 2 VIDs 1001 (1 limits) 1003 (2 limits) VLAACK 1", gem.Log());

            request.clear();
            request.add_limit(ref temp);
            s2f45.set_list(ref request);
            // With only the valid 1001 request, VLAACK is 0 and no VID is listed.
            Assert.Equal(0, s2f45.send_wait(ref acks));
            Assert.Equal((0, 0), (acks.vlaack, acks.count));
            // Deleting 1003's limits leaves only 1001's, so the request for all VIDs below returns
            // just 1001.
            Assert.Equal(0, limit.delete());
            s2f47.clear();
            Assert.Equal(0, s2f47.send_wait(ref rsp));
            // Only the first count entries are compared, because the list can hold more entries
            // than count.
            Assert.Equal(new uint[] { 1001 }, rsp.list.Take(rsp.count).Select(l => l.vid));
            Assert.Equal(50.0, Data(rsp.list[0].upper_db[0], PrilavelFmt.D).Float64Value);
            request.clear();
            var none = new PrilavelLimit(EQ, 1001);                  // no limits: clears the VID's limits
            request.add_limit(ref none);
            s2f45.set_list(ref request);
            Assert.Equal(0, s2f45.send_wait(ref acks));
            Assert.Contains("EQ6 send S2F45 1 VIDs 1001 (0 limits) VLAACK 0", gem.Log());
            // After the empty limit set, no VID has limits, so the full request returns nothing.
            Assert.Equal(0, s2f47.send_wait(ref rsp));
            Assert.Equal(0, rsp.count);
            request.clear();
            request.add_limit(ref bad);
            Assert.True(request.set() < 0);                          // the multi-variable set checks too
            // Deleting limit id 2999, which 1002 does not have, returns -1.
            Assert.Equal(-1, new PrilavelLimit(EQ, 1002).delete(2999));
            Assert.Equal(-2, new PrilavelLimit(EQ).set());            // no limit to set
        }

        [Fact]
        public void EventMonitorReceivesLimitCrossingsUntilTheLinkStops()
        {
            // Device 7's own Count starts at 70, inside the 60 to 80 deadband set below.
            var peer = new PrilavelEquipment(PEER, gem.Config("vars7.cfg", "DEVICE 7", "SV 1003 U4 Count 70 0 1000"), 0);
            Assert.Equal(0, peer.start(""));
            var own = new StatusVariable(EQ, 1003);
            // Device 6's Count is first moved inside the deadband, so the change to 90 below is a
            // single upward crossing.
            Assert.Equal(0, own.set_value(70u));
            foreach (int id in new[] { EQ, PEER }) {
                var limit = new PrilavelLimit(id, 1003);
                limit.add_limitid(1, PrilavelLib.DataToPtr(80), PrilavelLib.DataToPtr(60));
                Assert.Equal(0, limit.set());
            }
            // The monitors of two links, started one after the other, each run for their own link.
            var seen = new System.Collections.Concurrent.BlockingCollection<(int, uint, uint, int)>();
            var seenOwn = new System.Collections.Concurrent.BlockingCollection<(int, uint, uint, int)>();
            PrilavelLimit.start_event_monitor(EQ, (id, vid, value, dir) => seenOwn.Add((id, vid, Data(value, 44).UInt32Value, dir)));
            PrilavelLimit.start_event_monitor(PEER, (id, vid, value, dir) => seen.Add((id, vid, Data(value, 44).UInt32Value, dir)));
            // Polls every 10 ms, up to 200 times (about 2 seconds), until both monitors report
            // running.
            for (int i = 0; i < 200 && !(PrilavelLimit.get_event_monitor_state(EQ) && PrilavelLimit.get_event_monitor_state(PEER)); i++) Thread.Sleep(10);
            Assert.True(PrilavelLimit.get_event_monitor_state(EQ));
            Assert.True(PrilavelLimit.get_event_monitor_state(PEER));
            Assert.Equal(0, own.set_value(90u));
            Assert.True(seenOwn.TryTake(out var ownUp, 2000));
            // 70 to 90 crosses the upper bound of 80, giving direction 1 and the new value.
            Assert.Equal((EQ, 1003u, 90u, 1), ownUp);

            // A crossing after the monitor has stopped returns and reaches no handler.
            PrilavelLimit.stop_event_monitor(EQ);
            // Gives the stopped monitor time to end before the next change.
            Thread.Sleep(100);
            Assert.Equal(0, own.set_value(50u));
            // The drop to 50 would cross the lower bound of 60, yet no event arrives once the
            // monitor has stopped.
            Assert.False(seenOwn.TryTake(out _, 100));
            // Removes device 6's limit on 1003.
            Assert.Equal(0, new PrilavelLimit(EQ, 1003).delete());

            var sv = new StatusVariable(PEER, 1003);
            Assert.Equal(0, sv.set_value(90u));
            Assert.True(seen.TryTake(out var up, 2000));
            Assert.Equal((PEER, 1003u, 90u, 1), up);
            // 70 lies between 60 and 80, so no event is produced and the next take sees only the
            // downward crossing.
            Assert.Equal(0, sv.set_value(70u));                     // inside the deadband
            Assert.Equal(0, sv.set_value(50u));
            Assert.True(seen.TryTake(out var down, 2000));
            // 90 to 50 crosses the lower bound of 60, giving direction -1.
            Assert.Equal((PEER, 1003u, 50u, -1), down);
            Assert.False(seen.TryTake(out _, 100));

            peer.stop();
            // Stopping the link alone turns its monitor state off, without a call to
            // stop_event_monitor.
            Assert.False(PrilavelLimit.get_event_monitor_state(PEER));
        }

        [Fact]
        public void S2F46AnswersAnS2F45ReceivedFromTheOtherLink()
        {
            var peer = new PrilavelEquipment(PEER, gem.Config("vars7b.cfg", "DEVICE 7", "PEER 6", "SV 1003 U4 Count 7 0 1000"), 0);
            Assert.Equal(0, peer.start(""));
            // With S2F45 registered through set_pri_msg, the test expects the poll callback below
            // to receive the incoming S2F45.
            Assert.Equal(0, peer.set_pri_msg(2, 45));
            string decoded = null;
            var done = new ManualResetEventSlim();
            peer.start_poll((int id, uint trid, ref DSHMSG msg) => {
                try {
                    // The handler decodes the limit request, records a summary string, and answers
                    // with an S2F46 carrying LVACK 4 for 1003 and code 5 for limit 1.
                    var list = new PrilavelLimitList(id);
                    list.decode(ref msg);
                    list.decode(ref msg);                       // a second decode replaces the first
                    decoded = list.count + " " + list.list[0].vid + " " + list.list[0].id_list[0] + " " + Data(list.list[0].upper_db[0], 44).UInt32Value
                        + " " + list.list[1].vid + " " + Data(list.list[1].upper_db[0], 42).UInt16Value;
                    var rsp = new PrilavelLimitRsp(1003, 4);
                    rsp.add_id_ack(1, 5);
                    var rsps = new PrilavelLimitRspList(id, 1);
                    rsps.add_limit_rsp(ref rsp);
                    new PrilavelS2F46Response(id).response(trid, ref rsps);
                }
                catch (Exception e) { decoded = e.ToString(); }
                done.Set();
            });

            // The body is built in a 256-byte buffer from the COM task allocator; it is freed only
            // after the peer has stopped.
            var smsg = new DSHMSG { stream = 2, function = 45, wbit = 1, buffer = Marshal.AllocCoTaskMem(256) };
            int n2 = 2, n1 = 1, n3 = 3, dataid = 9, vid = 1003, upper = 80, lower = 60, vid2 = 1001, upper2 = 90, lower2 = 10;
            // Items follow the order dataid, then for each VID its id, a limit id and upper and
            // lower bounds; the last argument of each call is the item's count.
            HSMS.D_PutItem(ref smsg, 0, ref n2, 2);
            HSMS.D_PutItem(ref smsg, 44, ref dataid, 1);
            HSMS.D_PutItem(ref smsg, 0, ref n2, 2);
            HSMS.D_PutItem(ref smsg, 0, ref n2, 2);
            HSMS.D_PutItem(ref smsg, 44, ref vid, 1);
            HSMS.D_PutItem(ref smsg, 0, ref n1, 1);
            HSMS.D_PutItem(ref smsg, 0, ref n3, 3);
            HSMS.D_PutItem(ref smsg, 8, ref n1, 1);
            HSMS.D_PutItem(ref smsg, 44, ref upper, 1);
            HSMS.D_PutItem(ref smsg, 44, ref lower, 1);
            // A VID the other end doesn't know, with U2 bounds: they are read as U2.
            HSMS.D_PutItem(ref smsg, 0, ref n2, 2);
            HSMS.D_PutItem(ref smsg, 44, ref vid2, 1);
            HSMS.D_PutItem(ref smsg, 0, ref n1, 1);
            HSMS.D_PutItem(ref smsg, 0, ref n3, 3);
            HSMS.D_PutItem(ref smsg, 8, ref n1, 1);
            HSMS.D_PutItem(ref smsg, 42, ref upper2, 1);
            HSMS.D_PutItem(ref smsg, 42, ref lower2, 1);
            var rmsg = new DSHMSG();
            // Device 6 sends the request to the peer and waits for the reply, which lands in rmsg.
            int rt = PrilavelEquipment.send_request_wait(EQ, ref smsg, ref rmsg);
            // Waits up to 2 seconds for the handler before polling and the link are stopped.
            done.Wait(2000);
            peer.stop_poll();
            peer.stop();
            Marshal.FreeCoTaskMem(smsg.buffer);
            Assert.Equal(0, rt);
            // The summary shows two VIDs, 1003 with limit 1 and upper bound 80, and 1001 with
            // upper bound 90 read as U2.
            Assert.Equal("2 1003 1 80 1001 90", decoded);
            Assert.Equal((2, 46), (rmsg.stream, rmsg.function));
            // The reply message is released through the library once its stream and function have
            // been checked.
            PrilavelEquipment.prilavel_free_msg(ref rmsg);
            // The log line records the received S2F46 with the codes the handler set.
            Assert.Matches("EQ6 recv S2F46 trid \\d+ <L2 <B 1> <L1 <L3 <U 1003> <B 4> <L1 <L2 <B 1> <B 5>>>>>>", gem.Log());
        }
    }
}
