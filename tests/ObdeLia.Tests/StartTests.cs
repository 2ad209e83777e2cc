/*
 * Checks the start, enable and stop life cycle of one equipment link, and that start refuses a
 * missing config file.
 */
using ObdeLia;
using Xunit;

namespace ObdeLia.Tests
{
    [Collection("gem")]
    public class StartTests
    {
        readonly EngineFixture gem;
        public StartTests(EngineFixture gem) { this.gem = gem; }

        [Fact]
        public void EquipmentStartsAndEnablesCommunication()
        {
            var eq = new PrilavelEquipment(1, gem.Config("eq1.cfg", "DEVICE 1"), 0);
            Assert.Equal(0, eq.start(""));
            // After start, communication stays disabled until enable is called.
            Assert.Equal(prilavel_const.ST_COMM_DISABLED, eq.get_comm_state());
            int status = -1;
            // status adds the user parameter, which is 0 here, so 0 means the enable callback
            // reported success.
            Assert.Equal(0, eq.enable((id, st, upara) => { status = st + (int)upara; return 0; }, 0));
            Assert.Equal(0, status);
            Assert.Equal(prilavel_const.ST_COMMUNICATING, eq.get_comm_state());
            Assert.Contains("EQ1 S1F13", gem.Log());
            // A second start on a link that is already running returns -1.
            Assert.Equal(-1, eq.start(""));
            eq.stop();
            Assert.True(eq.get_comm_state() < 0);
        }

        [Fact]
        public void MissingConfigFileIsRefused()
        {
            // The appended suffix points to a file that gem.Config never wrote.
            var eq = new PrilavelEquipment(2, gem.Config("unused.cfg") + ".missing", 0);
            Assert.True(eq.start("") < 0);
            Assert.False(eq.activated);
            Assert.True(eq.get_comm_state() < 0);
        }
    }
}
