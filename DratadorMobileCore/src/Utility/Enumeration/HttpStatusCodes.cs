namespace Dratador.Mobile.Core.Utility.Enumeration
{
    public enum HttpStatusCodes
    {
        Success = 200
    }

    public enum MobileServiceStatusCode
    {
        Sucess = HttpStatusCodes.Success
    }

    public enum StatusCode
    {
        Success = 200
    }
}
