// Stand-in for the Facebook SDK's request methods (the SDK is not rebuilt here).
namespace Facebook
{
    public enum HttpMethod { GET, POST, DELETE }
}
