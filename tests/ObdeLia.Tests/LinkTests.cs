/*
 * Drives two links, eqids 3 and 4, directly over the shared engine, passing raw messages and
 * checking state. xUnit creates a new instance per test, so each test gets fresh links from the
 * constructor, and Dispose stops them. The tests cover request and response round trips with their
 * transaction ids in the communication log, and aborting of primaries the other end has not
 * registered. They also cover link and selection state across disable and enable, data format
 * settings, backup file checks and the new, dispose and finalize counters.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using ObdeLia;
using Xunit;
using HSMS = SsDotNet35.SsDotNet35;

namespace ObdeLia.Tests
{
    /// <summary>
    /// Links 3 and 4 are set up back to back: each config names the other as its peer.
    /// </summary>
    [Collection("gem")]
    public class LinkTests : IDisposable
    {
        readonly EngineFixture gem;
        readonly PrilavelEquipment a, b;

        public LinkTests(EngineFixture gem)
        {
            this.gem = gem;
            a = new PrilavelEquipment(3, gem.Config("eq3.cfg", "DEVICE 3", "PEER 4"), 0);
            b = new PrilavelEquipment(4, gem.Config("eq4.cfg", "DEVICE 4", "PEER 3"), 0);
            Assert.Equal(0, a.start(""));
            Assert.Equal(0, b.start(""));
            // The results of enable are not checked here.
            a.enable((id, st, up) => 0, 0);
            b.enable((id, st, up) => 0, 0);
        }

        public void Dispose()
        {
            a.stop();
            b.stop();
        }

        /// <summary>
        /// A format 0 item whose count is ids.Length opens the list, and each id follows as its own
        /// item. The log renders this as &lt;L2 &lt;U 7&gt; &lt;U 1001&gt;&gt;.
        /// </summary>
        static DSHMSG Message(int s, int f, byte[] buf, params uint[] ids)
        {
            var m = new DSHMSG();
            prilavel_lib.PrilavelSetupMsgForSend(ref m, s, f, 1, buf, buf.Length);
            HSMS.D_PutItem(ref m, 0, IntPtr.Zero, ids.Length);
            foreach (uint id in ids) {
                int v = (int)id;
                HSMS.D_PutItem(ref m, 44, ref v, 1);
            }
            return m;
        }

        [Fact]
        public void RawMessagesGoBetweenLinksBackToBack()
        {
            uint seen = 0;
            int busy = -1;
            // S6F11 must be registered on link 4 before polling. The message free mode is set back
            // to false at the end of the test.
            Assert.Equal(0, b.set_pri_msg(6, 11));
            PrilavelEquipment.set_msg_free_mode(true);
            b.start_poll((int eqid, uint trid, ref DSHMSG smsg) => {
                // The handler answers S6F12 with ACKC6 = number of items in the received list.
                int ack = smsg.buffer == IntPtr.Zero ? -1 : System.Runtime.InteropServices.Marshal.ReadByte(smsg.buffer, 1);
                var r = new DSHMSG();
                prilavel_lib.PrilavelSetupMsgForSend(ref r, 6, 12, 0, new byte[16], 16);
                HSMS.D_PutItem(ref r, 8, ref ack, 1);
                // Read inside the handler, the transaction state is 1 while the reply is still
                // unsent. After send_response it reads 0.
                busy = PrilavelEquipment.get_transaction_id_state(trid);
                seen = trid;
                PrilavelEquipment.send_response(eqid, trid, ref r);
            });

            var done = new ManualResetEvent(false);
            int status = -1, function = -1;
            var s = Message(6, 11, new byte[64], 7, 1001);
            var rmsg = new DSHMSG();
            Assert.Equal(0, PrilavelEquipment.send_request(3, ref s, ref rmsg, (int eqid, int st, ref DSHMSG r, uint up) => {
                status = st;
                function = r.function;
                done.Set();
                return 0;
            }, 5));
            // The callback runs on another thread, so the test waits up to five seconds for it.
            Assert.True(done.WaitOne(5000));
            Assert.Equal(0, status);
            Assert.Equal(12, function);
            Assert.Equal(1, busy);
            // The second request overwrites seen, so the first id is kept for the log checks.
            uint first = seen;
            Assert.Equal(0, PrilavelEquipment.get_transaction_id_state(seen));

            s = Message(6, 11, new byte[64], 7, 1001, 1002);
            Assert.Equal(0, PrilavelEquipment.send_request_wait(3, ref s, ref rmsg));
            Assert.Equal(12, rmsg.function);
            // For the three-item list, byte 2 of the reply body is 3.
            Assert.Equal(3, System.Runtime.InteropServices.Marshal.ReadByte(rmsg.buffer, 2));
            PrilavelEquipment.prilavel_free_msg(ref rmsg);
            b.stop_poll();
            PrilavelEquipment.set_msg_free_mode(false);

            string log = gem.Log();
            Assert.Contains("EQ3 send S6F11 trid " + first + " <L2 <U 7> <U 1001>>", log);
            Assert.Contains("EQ4 recv S6F11 trid " + first + " <L2 <U 7> <U 1001>>", log);
            Assert.Contains("EQ3 recv S6F12 trid " + first + " <B 2>", log);
            Assert.Contains("EQ4 recv S6F11 trid " + seen + " <L3 <U 7> <U 1001> <U 1002>>", log);
        }

        [Fact]
        public void PrimaryNobodyTakesIsAborted()
        {
            // Link 4 has not registered S6F13: the other end aborts the transaction with F0.
            var s = Message(6, 13, new byte[32], 1);
            var rmsg = new DSHMSG();
            Assert.Equal(0, PrilavelEquipment.send_request_wait(3, ref s, ref rmsg));
            // Function 0 in the reply shows the abort, and nothing stays on link 3's send queue.
            Assert.Equal(0, rmsg.function);
            Assert.Equal(0, PrilavelEquipment.any_xaction_on_send_req_queue(3));
            // Registering stream 200 returns a positive value rather than 0.
            Assert.True(b.set_pri_msg(200, 1) > 0);
        }

        [Fact]
        public void LinkStateFollowsTheLink()
        {
            Assert.Equal(prilavel_const.ST_COMMUNICATING, a.get_comm_state());
            Assert.Equal(3, a.get_HSMS_device());
            Assert.Equal(1, a.get_HSMS_selection_state());
            Assert.Equal(1, a.get_S1F13_send());
            Assert.Equal(0, a.set_S1F13_send(0));
            Assert.Equal(0, a.get_S1F13_send());
            Assert.Equal(0, a.set_reserved_svid(1, 2001));
            Assert.True(a.set_reserved_ceid(99, 1) < 0);
            Assert.Equal(-1, a.cancel());

            // A primary waiting in link 4's queue is a busy receive transaction there.
            Assert.Equal(0, b.set_pri_msg(1, 1));
            var s = Message(1, 1, new byte[8]);
            var rmsg = new DSHMSG();
            // Link 4 is not polling, so this request stays unanswered, and both queues report one
            // transaction.
            PrilavelEquipment.send_request(3, ref s, ref rmsg, (int e, int st, ref DSHMSG r, uint up) => 0, 0);
            Assert.Equal(1, PrilavelEquipment.any_xaction_on_send_req_queue(3));
            Assert.Equal(1, PrilavelEquipment.any_xaction_on_recv_req_queue(4));
            IntPtr buff = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(64);
            // Each call writes the busy transaction id into buff. Both ends report the same id.
            Assert.Equal(1, PrilavelEquipment.get_busy_send_transaction(3, buff));
            uint trid = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buff);
            Assert.Equal(1, PrilavelEquipment.get_busy_recv_transaction(4, buff));
            Assert.Equal(trid, (uint)System.Runtime.InteropServices.Marshal.ReadInt32(buff));
            System.Runtime.InteropServices.Marshal.FreeCoTaskMem(buff);

            int ended = -1;
            // The disable callback reports status 0, and the selection state drops to 0.
            Assert.Equal(0, a.disable(0, (id, st, up) => { ended = st; return 0; }, 0));
            Assert.Equal(0, ended);
            Assert.Equal(prilavel_const.ST_COMM_DISABLED, a.get_comm_state());
            Assert.Equal(0, a.get_HSMS_selection_state());
            // S1F13 sending was turned off above, so the link comes back through the S1F13 that
            // link 3 receives, as the log shows.
            Assert.Equal(0, a.enable((id, st, up) => 0, 0));          // S1F13 send off: the other end's S1F13
            Assert.Equal(prilavel_const.ST_COMMUNICATING, a.get_comm_state());
            Assert.Contains("EQ3 recv S1F13 enable", gem.Log());

            // OPID accepts format 16 and rejects 99.
            Assert.Equal(0, gem.Engine.set_data_format(prilavel_const.X_FMT_OPID, 16));
            Assert.Equal(16, gem.Engine.get_data_format(prilavel_const.X_FMT_OPID));
            Assert.True(gem.Engine.set_data_format(prilavel_const.X_FMT_OPID, 99) < 0);
            Assert.False(string.IsNullOrEmpty(PrilavelEngine.get_SN()));
            PrilavelEngine.set_rsp_sent_wait_time(5);
            // With the wait time at 5, waiting on an id that was never used returns 0. The wait
            // time is then reset to 0.
            Assert.Equal(0, PrilavelEngine.wait_rsp_sent(trid + 1000));
            PrilavelEngine.set_rsp_sent_wait_time(0);
        }

        [Fact]
        public void BackupChecksNameTheFailingCategory()
        {
            string dir = Path.Combine(gem.Dir, "bkup");
            Directory.CreateDirectory(dir);
            // Every category except PRJ gets a three-line file, so the check fails and names PRJ.
            foreach (string c in new[] { "EC", "SV", "DV", "RP", "CE", "PP", "FPP", "RCP", "CAR", "SUBST", "CJ" })
                File.WriteAllLines(Path.Combine(dir, c + ".bak"), new[] { "1", "2", "3" });
            File.WriteAllText(Path.Combine(dir, "PP.bak.old"), "1\n");
            string error = null;
            Assert.True(PrilavelEquipment.check_backup_all(dir, ref error) < 0);
            Assert.Equal("PRJ backup file error", error);

            File.WriteAllLines(Path.Combine(dir, "PRJ.bak"), new[] { "1" });
            // Once PRJ.bak exists, the check passes with an empty error. check_backup_PP then
            // leaves rec_count at 3 and file_name_old ending in PP.bak.old.
            Assert.Equal(0, PrilavelEquipment.check_backup_all(dir, ref error));
            Assert.Equal("", error);
            Assert.Equal(0, PrilavelEquipment.check_backup_PP(dir));
            Assert.Equal(3, PrilavelEquipment.rec_count);
            Assert.EndsWith("PP.bak.old", PrilavelEquipment.file_name_old);
            Assert.True(PrilavelEquipment.check_backup_EC(dir + "-missing") < 0);
        }

        /// <summary>
        /// NoInlining keeps both objects inside Abandon's frame, so once it returns they are
        /// unreachable and GC.Collect can finalize them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void Abandon()
        {
            new PrilavelCarSlot();
            new PrilavelEquipment(5);
        }

        [Fact]
        public void TraceCountsNewDisposeAndFinalize()
        {
            // Two car slots are created, one disposed and one abandoned; the counters then read
            // new 2, dispose 2 and finalize 1. The equipment counter counts only the one made in
            // Abandon.
            PrilavelCarSlot.reset_count();
            PrilavelEquipment.reset_count();
            new PrilavelCarSlot().Dispose();
            Abandon();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            int nc = 0, dc = 0, fc = 0;
            Assert.Equal(0, PrilavelCarSlot.get_trace_count(ref nc, ref dc, ref fc));
            Assert.Equal(2, nc);
            Assert.Equal(1, fc);
            Assert.Equal(2, dc);
            PrilavelEquipment.get_trace_count(ref nc, ref dc, ref fc);
            Assert.Equal(1, nc);
        }
    }
}
