using System.Text;
using CefSharp;

namespace ValsaTia
{
    public class ResourceManager
    {
        /// <summary>
        /// The request body: the post data's elements read as UTF-8 text; empty without post data.
        /// </summary>
        public string GetString(IPostData postData)
        {
            StringBuilder text = new StringBuilder();
            if (postData != null)
            {
                foreach (IPostDataElement element in postData.Elements)
                {
                    if (element.Bytes != null)
                        text.Append(Encoding.UTF8.GetString(element.Bytes));
                }
            }
            return text.ToString();
        }
    }
}
