namespace Dratador.Mobile.Core.Utility
{
    /// <summary>
    /// Codes the API returns in Header.StatusCode; compared to the int directly.
    /// </summary>
    public static class APIStaticErrorCodes
    {
        public const int GENERIC_STATIC_API_SUCCESS_OK = 200;
    }
}
