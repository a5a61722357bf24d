using System;
using System.IO;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Helper
{
    /// <summary>
    /// Saves and loads templates, user guides, nurse forms and temporary uploads under configured
    /// folders, using file names checked by FileNamePart.
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// Rejects empty names, names containing invalid file-name characters, and names made only
        /// of dots. Because path separators are invalid characters, a name such as "../x" fails, so
        /// files stay inside the target folder.
        /// </summary>
        private static string FileNamePart(string name)
        {
            if (string.IsNullOrEmpty(name) || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || name.Trim('.').Length == 0)
            {
                throw new ArgumentException("Invalid file name: " + name);
            }

            return name;
        }

        /// <summary>Reads until the buffer is full or the stream ends, as one Read may return fewer bytes.</summary>
        private static void ReadFully(Stream stream, byte[] buffer)
        {
            int offset = 0, read;
            while (offset < buffer.Length && (read = stream.Read(buffer, offset, buffer.Length - offset)) > 0)
            {
                offset += read;
            }
        }

        public static void SaveLetter(string letterTemplateAutoNumber, Stream stream)
        {
            using (
                FileStream fs =
                    File.Create(
                        ConfigurationHelper.AppSettingConfigurationFolderPath + "/TemplateLetter/" + FileNamePart(letterTemplateAutoNumber + ".rtf"),
                        (int)stream.Length))
            {
                // Initialize the bytes array with the stream length and then fill it with data
                byte[] bytesInStream = new byte[stream.Length];
                ReadFully(stream, bytesInStream);
                // Use write method to write to the file specified above
                fs.Write(bytesInStream, 0, bytesInStream.Length);
            }

            return;
        }

        /// <summary>
        /// The extension is supplied by the caller and validated only as part of the combined name.
        /// An empty extension yields a name ending in ".".
        /// </summary>
        public static void SaveUserGuide(string userGuideAutoNumber, string extension, Stream stream)
        {
            using (
                FileStream fs =
                    File.Create(
                        ConfigurationHelper.AppSettingConfigurationFolderPath + "/TemplateUserGuide/" + FileNamePart(userGuideAutoNumber + "." + extension),
                        (int)stream.Length))
            {
                // Initialize the bytes array with the stream length and then fill it with data
                byte[] bytesInStream = new byte[stream.Length];
                ReadFully(stream, bytesInStream);
                // Use write method to write to the file specified above
                fs.Write(bytesInStream, 0, bytesInStream.Length);
            }

            return;
        }

        /// <summary>
        /// Creates a per-patient subfolder on first use. Both the folder and file names are
        /// validated before anything is created.
        /// </summary>
        public static void SaveNurseForm(string patientNumber, string nurseFormAutoNumber, Stream stream, string fileExt)
        {
            // The patient number is used directly as the folder name, so it must itself be a valid
            // file name.
            string patientFolder = FileNamePart(patientNumber);
            string nurseFormFileName = FileNamePart(nurseFormAutoNumber + "." + fileExt);
            if (!Directory.Exists(ConfigurationHelper.AppSettingNurseFormRepositoryFolderPath + "/" + patientFolder))
            {
                Directory.CreateDirectory(ConfigurationHelper.AppSettingNurseFormRepositoryFolderPath + "/" + patientFolder);
            }
            // File.Create overwrites an existing form with the same number and extension.
            using (
                FileStream fs =
                    File.Create(
                        ConfigurationHelper.AppSettingNurseFormRepositoryFolderPath + "/" + patientFolder + "/" + nurseFormFileName,
                        (int)stream.Length))
            {
                // Initialize the bytes array with the stream length and then fill it with data
                byte[] bytesInStream = new byte[stream.Length];
                ReadFully(stream, bytesInStream);
                // Use write method to write to the file specified above
                fs.Write(bytesInStream, 0, bytesInStream.Length);
            }

            return;
        }

        public static void SaveTempFile(Stream stream, string fileName)
        {
            using (
                FileStream fs =
                    File.Create(ConfigurationHelper.AppSettingTemporaryFolderLocation + FileNamePart(fileName), (int)stream.Length))
            {
                // Initialize the bytes array with the stream length and then fill it with data
                byte[] bytesInStream = new byte[stream.Length];
                ReadFully(stream, bytesInStream);
                // Use write method to write to the file specified above
                fs.Write(bytesInStream, 0, bytesInStream.Length);
            }

            return;
        }

        /// <summary>
        /// Returns null rather than throwing when the guide file is absent. An invalid name still
        /// throws ArgumentException.
        /// </summary>
        public static byte[] GetUserGuide(string userGuideAutoNumber, string extension)
        {
            string userGuidePath = ConfigurationHelper.AppSettingConfigurationFolderPath + "/TemplateUserGuide/" + FileNamePart(userGuideAutoNumber + "." + extension);
            if (File.Exists(userGuidePath))
            {
                return File.ReadAllBytes(userGuidePath);
            }
            else
            {
                return null;
            }
        }
        public static byte[] GetLetter(string letterTemplateAutoNumber)
        {
            string letterPath = ConfigurationHelper.AppSettingConfigurationFolderPath + "/TemplateLetter/" + FileNamePart(letterTemplateAutoNumber + ".rtf");
            if (File.Exists(letterPath))
            {
                return File.ReadAllBytes(letterPath);
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Reads the RTF as text with the default encoding detection. It returns null when the file
        /// is missing.
        /// </summary>
        public static string GetLetterAsText(string letterTemplateAutoNumber)
        {
            string letterPath = ConfigurationHelper.AppSettingConfigurationFolderPath + "/TemplateLetter/" + FileNamePart(letterTemplateAutoNumber + ".rtf");
            if (File.Exists(letterPath))
            {
                return File.ReadAllText(letterPath);
            }
            else
            {
                return null;
            }
        }
    }
}
