/*
 * Declares the three link kinds that a ComConnectV3 can choose from.
 */
namespace SelleLin
    {
    public static class ComUtilV3
        {
        public enum eComTypes { RS232, FTDI, VISA };
        }
    }
