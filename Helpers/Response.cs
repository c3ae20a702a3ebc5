/*
 * Pairs a Result status (success flag, code and message) with a Data payload to form one response
 * object.
 */
namespace Helpers
{
    public class Result
    {
        public bool result { get; set; }
        public int code { get; set; }
        public string message { get; set; }
    }

    public class Response
    {
        public Result result { get; set; }
        public Data data { get; set; }
    }
}
