/*
 * Reads, overwrites, appends to and removes text in a file given by its path, with each method
 * opening and closing the file itself. Every method catches all exceptions: the write methods then
 * do nothing, and GetTxtInfo returns null.
 */
using System;
using System.Text;
using System.IO;

namespace SysFrame
{
    public partial class ReadTxt
    {
        public void WriteTxt(string txtPath, string message)
        {
            try
            {
                // FileMode.Create truncates an existing file, so the message replaces all former
                // content.
                FileStream fs = new FileStream(txtPath,FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                sw.Write(message);
                sw.Close();
                fs.Close();
            }
            catch (Exception)
            {
               
            }
        }

        /// <summary>
        /// 从文档中删除指定字符串
        /// </summary>
        /// <param name="txtPath"></param>
        /// <param name="userInfo"></param>
        public void DeleteData(string txtPath, string userInfo)
        {
            try
            {
                StreamReader sr = new StreamReader(txtPath, Encoding.UTF8);
                string strTxt = sr.ReadToEnd();
                // The whole file is read and the reader released before a writer reopens the same
                // path to rewrite it.
                sr.Dispose(); // 关闭StreamReader对象
                StreamWriter sw = new StreamWriter(txtPath);

                // Every occurrence is removed, so "a;b;a;" with userInfo "a;" becomes "b;".
                sw.Write(strTxt.Replace(userInfo, ""));
                sw.Flush();
                sw.Close();
            }
            catch (Exception)
            {

            }
        }

        public void InsertTxt(string txtPath, string message)
        {
            try
            {
                // Creates the file if missing and adds the message after existing text, with no
                // separator.
                StreamWriter sr = File.AppendText(txtPath);
                sr.Write(message);
                sr.Close();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 读取文档信息
        /// </summary>
        /// <param name="txtPath"></param>
        /// <returns></returns>
        public string GetTxtInfo(string txtPath)
        {
            try
            {
                string information = "";
                using (FileStream fs = new FileStream(txtPath, FileMode.Open, FileAccess.Read))
                {
                    using (StreamReader sr = new StreamReader(fs))
                    {
                        information = sr.ReadToEnd();  
                    }

                }

                return information;
            }
            catch (Exception)
            {
                
                // Null marks a failed read, unlike an empty file, which yields an empty string.
                return null;

            }
           
        }





    }
}
