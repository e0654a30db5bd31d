/*
 * Packs a directory tree into a zip archive with paths relative to that directory, and unpacks an
 * archive into a folder. Compression first collects every file path recursively, then writes one
 * entry per file. Unpacking streams each entry to disk in chunks, skips some entries and can
 * delete the source archive afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Tar;
using ICSharpCode.SharpZipLib.Zip;
using System.Runtime.CompilerServices;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

namespace PasswordExpirationNotifier
{
    public class Zipper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CompressDirectoryAndFiles(string dirToZip, string filePath)
        {
            List<string> fileListToZip = new List<string>();
            GetAllFiles(dirToZip, fileListToZip);
            // An empty tree still gets one queued entry ending in a backslash, so the archive is
            // never empty. The loop below writes no data for such entries.
            if (fileListToZip.Count == 0)
                fileListToZip.Add(dirToZip + "\\");

            // The extra character skips the separator after the directory. For dirToZip "C:\Logs"
            // the offset is 8, so "C:\Logs\a\b.xml" is stored as "a\b.xml". This requires a
            // dirToZip without a trailing backslash.
            int folderOffset = dirToZip.Length;
            folderOffset++;

            FileStream fileStreamIn;
            byte[] contentBytes;

            using (ZipOutputStream zipOutputStream = new ZipOutputStream(System.IO.File.Create(filePath)))
            {
                // Uses SharpZipLib's highest compression level, 9.
                zipOutputStream.SetLevel(9);

                foreach (string fileName in fileListToZip)
                {
                    ZipEntry zipEntry = new ZipEntry(fileName.Remove(0, folderOffset));
                    zipOutputStream.PutNextEntry(zipEntry);
                    if (!fileName.EndsWith("\\"))
                    {
                        using (fileStreamIn = System.IO.File.OpenRead(fileName))
                        {
                            contentBytes = new byte[fileStreamIn.Length];
                            // Read may return fewer bytes than asked for, so it is called until
                            // the file ends, and only the bytes read are written.
                            int read = 0, count;
                            while (read < contentBytes.Length && (count = fileStreamIn.Read(contentBytes, read, contentBytes.Length - read)) > 0)
                                read += count;
                            zipOutputStream.Write(contentBytes, 0, read);
                            fileStreamIn.Close();
                        }
                    }
                }
                zipOutputStream.Finish();
                zipOutputStream.Close();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetAllFiles(string directory, List<string> allFiles)
        {
            // Adds a directory's own files before recursing into its subdirectories. Every path
            // starts with the directory string passed in, which the offset in
            // CompressDirectoryAndFiles relies on.
            foreach (string file in Directory.GetFiles(directory)) 
                allFiles.Add(file);

            foreach (string subDirectory in Directory.GetDirectories(directory)) 
                GetAllFiles(subDirectory, allFiles);
        }

        /// <summary>
        /// Extracts into outputFolder and deletes the archive only after its stream is closed, and
        /// only when deleteZipFile is true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UnZipFiles(string zipPathAndFile, string outputFolder, bool deleteZipFile)
        {
            using (ZipInputStream zipInputStream = new ZipInputStream(System.IO.File.OpenRead(zipPathAndFile)))
            {
                string directoryName = string.Empty;
                ZipEntry theEntry;

                while ((theEntry = zipInputStream.GetNextEntry()) != null)
                {

                    directoryName = outputFolder;
                    string fileName = Path.GetFileName(theEntry.Name);

                    // create directory 
                    if (directoryName != "")
                    {
                        Directory.CreateDirectory(directoryName);
                    }

                    // Directory entries, which have an empty file name, and any entry whose name
                    // contains ".ini" are not written.
                    if (fileName != String.Empty && theEntry.Name.IndexOf(".ini") < 0)
                    {

                        string fullPath = directoryName + "\\" + theEntry.Name;
                        // Removes a space that directly follows a path separator.
                        fullPath = fullPath.Replace("\\ ", "\\");
                        // Entries that would resolve outside outputFolder, for example through ".."
                        // segments, are skipped without error.
                        if (!IsInsideFolder(directoryName, fullPath))
                            continue;
                        string fullDirPath = Path.GetDirectoryName(fullPath);
                        if (!Directory.Exists(fullDirPath)) Directory.CreateDirectory(fullDirPath);

                        using (FileStream streamWriter = System.IO.File.Create(fullPath))
                        {
                            int size = 2048;
                            byte[] data = new byte[2048];
                            // Copies the current entry in 2048-byte chunks until Read returns 0,
                            // which marks the end of that entry.
                            while (true)
                            {
                                size = zipInputStream.Read(data, 0, data.Length);
                                if (size > 0)
                                {
                                    streamWriter.Write(data, 0, size);
                                }
                                else
                                {
                                    break;
                                }
                            }

                            streamWriter.Close();
                        }
                    }
                }
                zipInputStream.Close();
            }

            if (deleteZipFile)
                System.IO.File.Delete(zipPathAndFile);
        }

        /// <summary>
        /// Compares full paths, after normalizing both, with a case-insensitive prefix test.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            string basePath = Path.GetFullPath(folder + "\\");
            // The trailing separator stops "C:\Out" from matching "C:\Output\x".
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath = basePath + "\\";
            string targetPath = Path.GetFullPath(path);
            return targetPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
    }
}
