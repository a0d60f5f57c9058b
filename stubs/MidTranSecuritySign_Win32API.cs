// Stand-in for the IC card reader (a device), not the real MidTran security library.
// The card in the reader is the value of the environment variable B2I_IC_CARD; no card when it is unset.
using System;
using System.Text;

namespace MidTran_Security_Wrap
{
    public static class MidTranSecuritySign_Win32API
    {
        /// <summary>打开读卡器：0 = 有卡，其他 = 无卡</summary>
        public static int IC_Open()
        {
            return string.IsNullOrEmpty(Environment.GetEnvironmentVariable("B2I_IC_CARD")) ? 1 : 0;
        }

        /// <summary>读取卡号：0 = 成功</summary>
        public static int IC_GetInfo(StringBuilder pcDic, StringBuilder puiCardNum)
        {
            string card = Environment.GetEnvironmentVariable("B2I_IC_CARD");
            if (string.IsNullOrEmpty(card))
            {
                return 1;
            }
            puiCardNum.Append(card);
            return 0;
        }

        public static int IC_Close()
        {
            return 0;
        }
    }
}
