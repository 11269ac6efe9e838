// Stand-in for Unity's Android bridge (AndroidJavaClass) and web requests (UnityWebRequest): plain C#.
// The bridge calls a C# class whose full name is the Java class name; web requests are real HTTP.
using System;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected Type target;
        public void CallStatic(string methodName, params object[] args) => Call(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => Call(methodName, args) is T t ? t : default;

        // The public static method of that name and argument count; none found: nothing happens, as in the editor.
        object Call(string methodName, object[] args)
        {
            MethodInfo m = target?.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
            return m?.Invoke(null, args);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            target = AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType(className, false)).FirstOrDefault(t => t != null);
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError }
        /// <summary>
        /// Requests give up after 10 seconds here, unlike Unity, whose default timeout of 0 never
        /// does.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly HttpRequestMessage request;
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public string error { get; private set; }
        public Result result { get; private set; }

        public UnityWebRequest(string url, string method, string body = null)
        {
            request = new HttpRequestMessage(new HttpMethod(method), url);
            if (body != null) request.Content = new StringContent(body, Encoding.UTF8, "application/json");
        }

        /// <summary>
        /// contentType is ignored and the body always goes as application/json, unlike Unity, which
        /// sends the given type.
        /// </summary>
        public static UnityWebRequest Post(string url, string postData, string contentType) => new UnityWebRequest(url, "POST", postData);

        // Releases the request (Unity frees its native handlers here).
        public void Dispose() => request.Dispose();

        // The request runs off the frame loop; the operation completes at the end of a frame once it has answered.
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation();
            Task<string> task = Send();
            void Check()
            {
                if (!task.IsCompleted) return;
                Engine.frameEnd.Remove(Check);
                op.isDone = true;
                op.progress = 1;
            }
            Engine.frameEnd.Add(Check);
            return op;
        }

        async Task<string> Send()
        {
            try
            {
                HttpResponseMessage res = await client.SendAsync(request);
                downloadHandler.text = await res.Content.ReadAsStringAsync();
                if (res.IsSuccessStatusCode) result = Result.Success;
                else { result = Result.ProtocolError; error = "HTTP/1.1 " + (int)res.StatusCode; }
            }
            catch (Exception e)
            {
                result = Result.ConnectionError;
                error = e.Message;
            }
            return downloadHandler.text;
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser { }
}
