/*
 * Keeps saved entries in user.txt in the working directory, each ending with ';'. WriteTxt
 * replaces the whole file, InsertTxt appends to it, DeleteData cuts text out of it, and ReadID
 * splits it back into entries. The three writing methods silently ignore any I/O error.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using SYSCommon;
namespace SysFrame
{
    public partial class ReadTxt
    {
        /// <summary>
        /// 写Txt文件
        /// </summary>
        /// <param name="message">用户名|||登陆类型;</param>
        public void WriteTxt(string message)
        {
            try
            {
                // FileMode.Create truncates an existing file, so all previous entries are lost.
                FileStream fsStream = new FileStream("user.txt", FileMode.Create, FileAccess.Write);
                StreamWriter swWriter = new StreamWriter(fsStream);
                swWriter.Write(message);
                swWriter.Close();
                fsStream.Close();
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// 删除某个用户名和密码信息
        /// </summary>
        /// <param name="userInfo"></param>
        public void DeleteData(string userInfo)
        {
            try
            {
                StreamReader sr = new StreamReader("user.txt", Encoding.UTF8);
                string all = sr.ReadToEnd();
                sr.Dispose();
                StreamWriter sw = new StreamWriter("user.txt");
                // Replace removes every occurrence of userInfo anywhere in the text. An empty or
                // null userInfo throws, and the catch below swallows that exception.
                sw.Write(all.Replace(userInfo, ""));
                sw.Flush();
                sw.Close();
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// 追加新文件
        /// </summary>
        /// <param name="message">用户名|||登陆类型;</param>
        public void InsertTxt(string message)
        {
            try
            {
                StreamWriter sw = File.AppendText("user.txt");
                sw.Write(message);
                sw.Close();
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// 读取Txt文件
        /// </summary>
        public List<string> ReadID()
        {
            List<string> list = new List<string>();
            try
            {
                using (FileStream fsStream = new FileStream("user.txt", FileMode.Open, FileAccess.Read))
                {
                    using (StreamReader streamReader = new StreamReader(fsStream))
                    {
                        // Example: "a|||1;b|||2;" splits into "a|||1", "b|||2" and a trailing
                        // empty piece, which the check below drops.
                        string[] message = streamReader.ReadToEnd().Split(new char[] { ';' });
                        foreach (string str in message)
                        {
                            if (!string.IsNullOrEmpty(str))
                            {
                                list.Add(str);
                            }
                        }
                    }
                }
                return list;
            }
            catch (Exception)
            {
                // A missing or unreadable file yields null, while an empty file yields an empty
                // list, so callers must handle both cases.
                return null;
            }
        }
    }
}
