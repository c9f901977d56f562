/*
 * Gives each test its own empty folder under the system temp path, named by a new GUID so tests
 * cannot share one, and deletes it with everything in it on dispose.
 */
using System;
using System.IO;

namespace MileVo.Tests
{
    /// <summary>
    /// A new empty folder for one test, removed afterwards.
    /// </summary>
    public sealed class TempDirectory : IDisposable
    {
        public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public TempDirectory()
        {
            Directory.CreateDirectory(Path);
        }

        public string File(string name)
        {
            return System.IO.Path.Combine(Path, name);
        }

        public void Dispose()
        {
            Directory.Delete(Path, true);
        }
    }
}
