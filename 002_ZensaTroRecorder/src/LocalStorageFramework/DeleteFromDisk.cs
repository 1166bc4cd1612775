/*
 * Removes recording data under path/SelfGuide/Recordings, either single step files of one
 * recording by order or everything in the recordings folder. ClearRecordingsDirectory deletes
 * every file and subfolder there, so every recording and not only the one whose id was given, and
 * it raises DeletedDataFromDisk only if at least one item was removed.
 */
using System;
using System.IO;

namespace ZensaTro.Recorder.LocalStorageFramework
{
    public class DeleteFromDisk
    {
        private readonly string innerPath = Path.Combine("SelfGuide", "Recordings");
        private readonly string activeRecordingPath;
        private readonly string recordingsPath;

        private DeleteFromDisk(Guid recordingId, string path)
        {
            recordingsPath = Path.Combine(path, innerPath);
            activeRecordingPath = Path.Combine(recordingsPath, recordingId.ToString());
        }

        public event Action DeletedDataFromDisk;

        public static DeleteFromDisk New(Guid recordingId, string path)
        {
            return new DeleteFromDisk(recordingId, path);
        }

        public void DeleteStep(int order)
        {
            var stepFilePath = Path.Combine(activeRecordingPath, LocalStorage.LocalStorageConfig.GetFileName(order));
            // File.Delete does not throw when the file is missing but its folder exists, so
            // deleting an absent step passes quietly.
            File.Delete(stepFilePath);
        }

        public void ClearRecordingsDirectory()
        {
            if (ClearDirectory(recordingsPath))
                DeletedDataFromDisk?.Invoke();
        }

        private static bool ClearDirectory(string path)
        {
            if (Directory.Exists(path))
            {
                var deletedFile = false;
                var directory = new DirectoryInfo(path);
                foreach (var file in directory.EnumerateFiles())
                    if (TryDeleteFile(file))
                        deletedFile = true;

                foreach (var dir in directory.EnumerateDirectories())
                    if (TryDeleteDirectoryRecursive(dir))
                        deletedFile = true;

                // True when any single deletion succeeded; failed deletions are swallowed and
                // leave the item in place.
                return deletedFile;
            }

            return false;
        }

        private static bool TryDeleteDirectoryRecursive(DirectoryInfo di)
        {
            // A folder that vanished between enumeration and this check throws here instead of
            // counting as a failed delete.
            if (!di.Exists)
                throw new DirectoryNotFoundException($"Directory {di.FullName} not found on disk.");

            try
            {
                // The recursive delete removes the folder together with everything inside it.
                di.Delete(true);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static bool TryDeleteFile(FileInfo file)
        {
            try
            {
                file.Delete();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
