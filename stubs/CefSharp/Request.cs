// Stands in for CefSharp, the embedded browser: the request the IDE page posts and its post data.
using System.Collections.Generic;
using System.Text;

namespace CefSharp
{
    public interface IPostDataElement
    {
        byte[] Bytes { get; }
    }

    public interface IPostData
    {
        IList<IPostDataElement> Elements { get; }
    }

    public interface IRequest
    {
        IPostData PostData { get; }
    }

    public class PostDataElement : IPostDataElement
    {
        public byte[] Bytes { get; set; }
    }

    public class PostData : IPostData
    {
        public IList<IPostDataElement> Elements { get; } = new List<IPostDataElement>();

        public void AddData(string data)
        {
            Elements.Add(new PostDataElement { Bytes = Encoding.UTF8.GetBytes(data) });
        }
    }

    public class Request : IRequest
    {
        public IPostData PostData { get; set; }
    }
}
