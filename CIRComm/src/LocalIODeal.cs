/*
 * Reads and writes whole text files, optionally passing the content through StringDES with
 * StringDES.Key. WriteFile writes a sibling .tmp file first and then swaps it into place, so the
 * target is only replaced once the text is fully written. Both methods catch every exception:
 * WriteFile returns 0 or -1, and ReadFile returns null, as it also does for a missing file.
 */
using System.Text;
using System.IO;

namespace CIRComm
{
    public static class LocalIODeal
    {
       /// <param name="PathFile">文件的绝对路径。上级目录应该已经建立</param>
       /// <param name="flag">是否加密</param>
        public static int WriteFile(string PathFile, string FileText, EncryFlag flag)
        {
            try
            {
                FileInfo objInFille = new FileInfo(PathFile);
                FileInfo objTmpFile = new FileInfo(PathFile + ".tmp");
                // A leftover .tmp file is deleted first, so that AppendText starts from an empty
                // file instead of adding to old content.
                if (objTmpFile.Exists)
                {
                    objTmpFile.Delete();
                }
                FileStream fileStream = (FileStream)objTmpFile.AppendText().BaseStream;
                // The text is written with Encoding.Default, the same encoding ReadFile uses to
                // read it back.
                StreamWriter objWriteAppXmlFile = new StreamWriter(fileStream, Encoding.Default);
                // Only EncryFlag.yes encrypts and any other value writes plain text; because yes
                // is 0, a default EncryFlag value means encrypt.
                if (flag == EncryFlag.yes)
                {
                    objWriteAppXmlFile.Write(StringDES.EncryptString(FileText, StringDES.Key));
                }
                else
                {
                    objWriteAppXmlFile.Write(FileText);
                }
                // The writer is closed before the swap so its data is flushed and the temporary
                // file is released.
                objWriteAppXmlFile.Close();
                if (objWriteAppXmlFile != null)
                {
                    objWriteAppXmlFile.Dispose();
                }
                // File.Replace needs an existing destination, so a new target is produced by
                // moving the temporary file instead; the null argument keeps no backup copy.
                if (objInFille.Exists)
                {
                    File.Replace(objTmpFile.FullName, objInFille.FullName, null);
                }
                else
                {
                    objTmpFile.MoveTo(objInFille.FullName);
                }

                return 0;
            }
            catch
            {
                return -1;
            }
        }

        public static string ReadFile(string PathFile,EncryFlag flag)
        {
            try
            {
                FileInfo objInFille = new FileInfo(PathFile);
               
                if (objInFille.Exists)
                {
                    
                    FileStream fileStream = (FileStream)objInFille.OpenText().BaseStream;
                    StreamReader objReadAppFile = new StreamReader(fileStream, Encoding.Default);
                    string var_FileContent = objReadAppFile.ReadToEnd();
                    objReadAppFile.Close();
                    if(objReadAppFile!=null )
                    {
                        objReadAppFile.Dispose();
                    }
                    // The flag must match the one used by WriteFile. If DecryptString throws, the
                    // catch below turns it into null.
                    if (flag == EncryFlag.yes)
                    {
                        return StringDES.DecryptString(var_FileContent, StringDES.Key);
                    }
                    else
                    {
                        return var_FileContent;
                    }
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }
    }
}
