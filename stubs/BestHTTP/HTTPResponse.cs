// Stands in for BestHTTP's HTTPResponse: the status and body of a finished request.
using System.Text;

namespace BestHTTP
{
    public class HTTPResponse
    {
        private readonly int statusCode;
        private readonly byte[] data;

        public HTTPResponse(int statusCode, byte[] data)
        {
            this.statusCode = statusCode;
            this.data = data;
        }

        public bool IsSuccess
        {
            get { return statusCode >= 200 && statusCode < 300; }
        }

        public string DataAsText
        {
            get { return data == null ? null : Encoding.UTF8.GetString(data); }
        }
    }
}
