// Stand-in for ModernHttpClient (the phone's native HTTP stack): does what HttpClientHandler does.
using System.Net.Http;

namespace ModernHttpClient
{
    public class NativeMessageHandler : HttpClientHandler
    {
    }
}
