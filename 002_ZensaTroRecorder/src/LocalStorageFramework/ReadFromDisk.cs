using System;
using System.Drawing;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using SkiaSharp;
using ZensaTro.Recorder.LocalStorage;
using ZensaTro.Recorder.Model;

namespace ZensaTro.Recorder.LocalStorageFramework
{
    /// <summary>
    /// Reads the staged steps of one recording back as WriteToDisk wrote them.
    /// </summary>
    public class ReadFromDisk
    {
        private static readonly EncryptionHandler encryptionHandler = EncryptionHandler.New();
        private readonly string innerPath = Path.Combine("SelfGuide", "Recordings");
        private readonly string recordingPath;

        private ReadFromDisk(Guid recordingId, string path)
        {
            recordingPath = Path.Combine(path, innerPath, recordingId.ToString());
        }

        public static ReadFromDisk New(Guid recordingId, string path)
        {
            return new ReadFromDisk(recordingId, path);
        }

        /// <summary>
        /// Throws DirectoryNotFoundException when the recording was never staged.
        /// </summary>
        public int CountSteps()
        {
            var pattern = $"{LocalStorageConfig.Filename}_*.{LocalStorageConfig.Extension}";
            return Directory.GetFiles(recordingPath, pattern).Length;
        }

        /// <summary>
        /// The disk holds neither the step's times nor a validation image, so the times are zero
        /// and the validation image is null.
        /// </summary>
        public Step ReadStep(int order)
        {
            var path = Path.Combine(recordingPath, LocalStorageConfig.GetFileName(order));
            // The full file path is the entropy, as WriteToDisk encrypted it.
            var json = encryptionHandler.Decrypt(File.ReadAllBytes(path), Encoding.UTF8.GetBytes(path));
            using (var streamReader = new StreamReader(new MemoryStream(json), new UTF8Encoding(false)))
            {
                using (var jsonTextReader = new JsonTextReader(streamReader))
                {
                    var model = WriteToDisk.Serializer.Deserialize<DiskStepModel>(jsonTextReader);
                    return new Step(model.Order, model.Actions, TimeSpan.Zero, TimeSpan.Zero,
                        DecodeImage(model.InstructionImage), null);
                }
            }
        }

        /// <summary>
        /// Empty bytes, written for a step without an image, give no image.
        /// </summary>
        private static Image DecodeImage(byte[] webp)
        {
            if (webp.Length == 0)
                return null;

            // Goes through PNG so System.Drawing can read what SkiaSharp decodes; the stream stays
            // open for the image's lifetime, as System.Drawing needs.
            using (var bitmap = SKBitmap.Decode(webp))
            {
                using (var png = bitmap.Encode(SKEncodedImageFormat.Png, 100))
                {
                    return Image.FromStream(new MemoryStream(png.ToArray()));
                }
            }
        }
    }
}
