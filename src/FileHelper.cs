/*
 * Saves and restores serializable objects as files with BinaryFormatter. WriteInfo serializes
 * through ChangeObjectToByte and replaces the file; ReadInfo reads the whole file and deserializes
 * through ChangeByteToObject. Conversion failures are logged to the console and turned into null
 * instead of exceptions, so callers test for null.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace usb_hid
{
    class FileHelper
    {
        /// <summary>  
        /// 把对象转换为byte数组   
        /// </summary>  
        /// <param name="obj">对象</param>  
        /// <returns>byte[]数组</returns>  
        public static byte[] ChangeObjectToByte(object obj)
        {
            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                MemoryStream ms = new MemoryStream();
                bf.Serialize(ms, obj);
                return ms.ToArray();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return null;
            }
        }
        /// <summary>  
        /// 把byte数组转化为对象  
        /// </summary>  
        /// <param name="buffer">byte数组</param>  
        /// <returns>object对象</returns>  
        public static object ChangeByteToObject(byte[] buffer)
        {
            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                using (MemoryStream ms = new MemoryStream(buffer, 0, buffer.Length, true, true))
                {
                    ms.Position = 0;//设置当前流中的位置。  
                    return bf.Deserialize(ms);//把流转换成对象  
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return null;
            }
        }
        /// <summary>
        /// 从本地文件读取配置文件到缓冲并转换为对象;
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static object ReadInfo(string file)
        {
            if (!File.Exists(file))
                return null;
            FileStream fs = new FileStream(file, FileMode.Open);
            BinaryReader br = new BinaryReader(fs);
            byte[] buffer = br.ReadBytes((int)fs.Length);
            br.Close();
            fs.Close();
            return ChangeByteToObject(buffer);
        }
        /// <summary>
        /// 将已有的操作结构转为二进制数据并保存在本地文件;
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="data"></param>
        public static void WriteInfo(string filename, object data)
        {
            try
            {
                byte[] buffer = ChangeObjectToByte(data);
                // A failed serialization leaves the file as it was.
                if (buffer == null)
                    return;
                //如果文件存在，先删除
                if (File.Exists(filename))
                {
                    // After this delete, an exception while writing leaves no file at all; it is
                    // logged and swallowed like any other failure.
                    File.Delete(filename);
                }
                //写二进制文件
                using (FileStream fs = new FileStream(filename, FileMode.Create))
                {
                    BinaryWriter bw = new BinaryWriter(fs);
                    bw.Write(buffer);
                    bw.Flush();
                    bw.Close();
                    fs.Close();
                }
            }
            catch (Exception E)
            {
                Console.WriteLine("WriteInfo failed:" + E.Message);
            }
        }
    }
}
