/*
 * Downloads a URL as UTF-8 text with a time limit on each step, turning failures into an empty
 * string. GetHtmlAsync waits on the response and then on the body through the WithTimeout
 * extension, which races each task against a delay.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Policy;
using System.Text;
using System.Threading.Tasks;
  
namespace usb_hid
{
    static class WebCommunicator
    {
        public static async Task<T> WithTimeout<T>(this Task<T> task, int duration)
        {
            try
            {
                Task retTask = await Task.WhenAny(task, Task.Delay(duration)).ConfigureAwait(false);
                // Task.Delay returns a plain Task, so only the original task matches Task<T>; on
                // timeout, default(T) is returned while the original task keeps running. Result on
                // a faulted task throws AggregateException, which is unwrapped below.
                if (retTask is Task<T>)
                    return task.Result;
                return default(T);
            }
            catch (AggregateException ex)
            {
                if (ex.InnerException is WebException)
                    throw (WebException)ex.InnerException;
                else
                    throw ex.InnerException;
            }
        }

        public static async Task<string> GetHtmlAsync(string Url, string type = "UTF-8", int time = 10000, bool gzip = false)
        {
            string responseString = "";
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
                // A timed-out response comes back null, so the next line throws and the catch
                // returns an empty string.
                HttpWebResponse response = (HttpWebResponse)await request.GetResponseAsync().WithTimeout(time);
                
                StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                responseString = await reader.ReadToEndAsync().WithTimeout(time);
                reader.Dispose();
                response.Dispose();
                
                // Null here means only the body read timed out.
                if (responseString == null)
                {
                    return "超时";
                }
   
                return responseString;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine("web异常");
                return "";
            }
        }
    }
}
