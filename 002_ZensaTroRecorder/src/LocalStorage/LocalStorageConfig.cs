/*
 * Builds step file names from an index; for example, index 3 gives "step_3.txt".
 */
namespace ZensaTro.Recorder.LocalStorage
{
    public class LocalStorageConfig
    {
        public const string Filename = "step";
        public const string Extension = "txt";

        public static string GetFileName(int index)
        {
            return $"{Filename}_{index}.{Extension}";
        }
    }
}
