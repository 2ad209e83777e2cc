using System;
using System.IO;
using ObdeLia;
using Xunit;

namespace ObdeLia.Tests
{
    /// <summary>
    /// One engine per test run, as a program starts the library once; each test sets up its own
    /// links (eqids) and reads what the other end received from the communication log.
    /// </summary>
    public class EngineFixture : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "obdelia-" + Guid.NewGuid().ToString("N"));
        public readonly PrilavelEngine Engine = new PrilavelEngine(16, null);

        public EngineFixture()
        {
            Directory.CreateDirectory(Dir);
            Engine.common_log_path = Dir;
            Engine.common_log_file = "comm.log";
            Assert.Equal(0, Engine.start());
        }

        public string Config(string name, params string[] lines)
        {
            string path = Path.Combine(Dir, name);
            File.WriteAllLines(path, lines);
            return path;
        }

        public string Log()
        {
            string path = Path.Combine(Dir, "comm.log");
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        public void Dispose()
        {
            Engine.stop();
            Directory.Delete(Dir, true);
        }
    }

    [CollectionDefinition("gem")]
    public class GemCollection : ICollectionFixture<EngineFixture> { }
}
