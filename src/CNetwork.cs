using System.Net;

public class CNetwork
{
    /// <summary>
    /// has the internet connection or not
    /// </summary>
    public static bool HasInternet()
    {
        try
        {
            // Blocks the calling thread until the request completes or fails; any exception counts
            // as no connection.
            using (WebClient client = new WebClient())
            using (client.OpenRead("http://www.google.com"))
            {
                return true;
            }
        }
        catch
        {
            return false;
        }
    }
}
