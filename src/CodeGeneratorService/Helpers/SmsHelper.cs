using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using System;
using System.Text;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Helpers
{
    public static class SmsHelper
    {
        public static Byte[] ConvertSmsContentToByte(string content, out UInt16 encoding)
        {
            encoding = 0;
            Byte[] mobileMessageContent;
            if (EncodingHelper.IsGsm(content))
            {
                mobileMessageContent = EncodingHelper.GsmEncoding.GetBytes(content);
                var oddLength = ((mobileMessageContent.Length % 2) != 0);
                Array.Resize(ref mobileMessageContent, oddLength ? mobileMessageContent.Length + 1 : mobileMessageContent.Length + 2);

                if (!oddLength)
                {
                    mobileMessageContent[mobileMessageContent.Length - 2] = 0x00;
                }

                mobileMessageContent[mobileMessageContent.Length - 1] = 0x00;
            }
            else
            {
                mobileMessageContent = System.Text.Encoding.BigEndianUnicode.GetBytes(content);
                Array.Resize(ref mobileMessageContent, mobileMessageContent.Length + 2);
                mobileMessageContent[mobileMessageContent.Length - 2] = 0x00;
                mobileMessageContent[mobileMessageContent.Length - 1] = 0x00;
                encoding = 0x02; //UCS-2
            }
            return mobileMessageContent;
        }
    }
}
