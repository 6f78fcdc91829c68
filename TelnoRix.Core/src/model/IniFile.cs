/*
 * Thin wrapper over the Win32 private-profile functions for one ini file at a fixed full path.
 * Reads return an empty string or the caller's default when the file or value is missing. Writes
 * go straight to the file. Exists uses the injected IFileSystem, while reads and writes call
 * kernel32 on the real path.
 */
using System.IO.Abstractions;
using System.Runtime.InteropServices;
using System.Text;

namespace TelnoRix.Core.model
{
    public class IniFile
    {
        public string Path;
        private readonly IFileSystem _fileSystem;
        private const string DefaultIniFileName = "settings";
        
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern long WritePrivateProfileString(string section,
            string key, string Value,
            string FilePath);

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string section,
            string key, string defaultvalue, 
            StringBuilder returnValue, int size,
            string filePath);

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileSection(string section,
            StringBuilder returnValue, int size,
            string filePath);

        public IniFile(string iniPath, string? iniFileName, IFileSystem fileSystem)
        {
            var iniName = string.IsNullOrWhiteSpace(iniFileName) ? DefaultIniFileName : iniFileName ;

            _fileSystem = fileSystem;
            // Appends .ini to the name and resolves the path to an absolute one; for example,
            // C:\Data with a null name becomes C:\Data\settings.ini.
            Path = _fileSystem.FileInfo.FromFileName(fileSystem.Path.Combine(iniPath,(iniName +".ini"))).FullName;
        }

        public string Read(string key, string section)
        {
            string value = "";
            if (Exists())
            {
                // The buffer holds 255 characters, so longer values come back truncated; an empty
                // or missing value reads as "".
                var keyValue = new StringBuilder(255);
                var bytesRead = GetPrivateProfileString(section, key, "", keyValue, 255, Path);
                if (bytesRead > 0)
                {
                    value = keyValue.ToString();
                }
            }

            return value;
        }

        /// <summary>
        /// Only text that bool.TryParse accepts, such as true or False, counts; anything else gives
        /// defaultValue.
        /// </summary>
        public bool ReadBool(string key, string section, bool defaultValue)
        {
            var value = Read(key, section);

            return bool.TryParse(value, out var result)
                ? result
                : defaultValue;
        }

        /// <summary>
        /// For example, "5433" gives 5433, while "", "abc" or an overflowing number gives
        /// defaultValue.
        /// </summary>
        public int ReadInt(string key, string section, int defaultValue)
        {
            var value = Read(key, section);

            return int.TryParse(value, out var result)
                ? result
                : defaultValue;
        }

        public bool Exists() => _fileSystem.File.Exists(Path);

        public void Write(string key, string stringValue, string section)
        {
            WritePrivateProfileString(section, key, stringValue, Path);
        }

        /// <summary>
        /// A null value makes WritePrivateProfileString delete the key.
        /// </summary>
        public void Deletekey(string key, string section)
        {
            Write(key, null, section);
        }

        /// <summary>
        /// A null key makes WritePrivateProfileString delete the whole section.
        /// </summary>
        public void Deletesection(string section)
        {
            Write(null, null, section);
        }

        /// <summary>
        /// A key with an empty value counts as absent here.
        /// </summary>
        public bool KeyExists(string key, string section)
        {
            return Read(key, section).Length > 0;
        }

        /// <summary>
        /// A section that exists but holds no keys reads zero characters, so it reports false.
        /// </summary>
        public bool SectionExists(string section)
        {
            var result = false;

            if (Exists())
            {
                var keyValue = new StringBuilder(255);
                var bytesRead = GetPrivateProfileSection(section, keyValue, 255, Path);

                if (bytesRead > 0)
                {
                    result = true;
                }
            }

            return result;
        }
    }
}
