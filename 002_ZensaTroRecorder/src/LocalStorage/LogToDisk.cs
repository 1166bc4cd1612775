/*
 * Writes one step's model as an encrypted log file at path/productivityperformer/Logs/<recording
 * id>/<order>/log.txt. The model is serialized to JSON with type names, encrypted for the current
 * user with the step directory path as entropy, and stored as Base64 text.
 */
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace ZensaTro.Recorder.LocalStorage
{
    public class LogToDisk
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
            {TypeNameHandling = TypeNameHandling.Auto};

        private readonly string path;

        private LogToDisk(string path)
        {
            this.path = path;
        }

        public static LogToDisk New(string path)
        {
            return new LogToDisk(path);
        }

        public void WriteLog(Guid recordingId, DiskStepModel diskStepModel)
        {
            var innerPath = Path.Combine("productivityperformer", "Logs");
            var logParentPath = Path.Combine(path, innerPath, recordingId.ToString());
            Directory.CreateDirectory(logParentPath);
            var logStep = Path.Combine(logParentPath, diskStepModel.Order.ToString());
            Directory.CreateDirectory(logStep);
            var logfile = Path.Combine(logStep, "log.txt");
            // An existing log for the same recording and order is never overwritten; the call
            // throws instead.
            if (File.Exists(logfile))
                throw new FileLoadException("File already exists.");

            var encryptedBytes = Encrypt(JsonConvert.SerializeObject(diskStepModel, Settings), logStep);
            File.WriteAllText(logfile, encryptedBytes);
        }

        private static string Encrypt(string plainTextString, string localPath)
        {
            var plainTextBytes = Encoding.UTF8.GetBytes(plainTextString);

            var encryptionHandler = EncryptionHandler.New();
            // Reading the log back needs the same directory path string, in UTF-8, as entropy.
            var encryptedBytes = encryptionHandler.Encrypt(plainTextBytes, Encoding.UTF8.GetBytes(localPath));

            return Convert.ToBase64String(encryptedBytes);
        }
    }
}
