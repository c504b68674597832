/*
 * Holds one public username string, which starts empty rather than null.
 */
namespace Fenvevo.Host.HostController
{
    public class JOBACCOUNTITEMUSERNAME
    {
        public string username;
        public JOBACCOUNTITEMUSERNAME()
        {
            username = "";
        }
    }
}
