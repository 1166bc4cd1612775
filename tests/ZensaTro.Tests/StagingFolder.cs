using System;
using System.IO;
using Newtonsoft.Json;
using Xunit;

// Mono's ProtectedData makes the user's key on first use; two tests making it at once would encrypt
// with a key that is not the one saved, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZensaTro.Tests
{
    /// <summary>
    /// A fresh folder under the temp path for each test, standing for the local application data
    /// folder that recordings are staged under; removed afterwards.
    /// </summary>
    public abstract class StagingFolder : IDisposable
    {
        /// <summary>
        /// As the staged files and the uploaded bodies are written: with the actions' type names.
        /// </summary>
        protected static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
            {TypeNameHandling = TypeNameHandling.Auto};

        protected readonly string Root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        protected readonly Guid RecordingId = Guid.NewGuid();

        protected string RecordingFolder(Guid id) => Path.Combine(Root, "SelfGuide", "Recordings", id.ToString());

        public void Dispose()
        {
            if (Directory.Exists(Root))
                Directory.Delete(Root, true);
        }
    }
}
