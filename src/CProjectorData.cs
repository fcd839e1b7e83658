/*
 * Holds one projector's connection settings, its automatic power schedule and the state learned
 * from its replies. SetState takes a parsed reply, skips anything without "=" and any ERR code,
 * and hands the rest to SetState2, which updates Power, the lamp hours and the Update flag.
 */
using System;
using DllShare;

namespace プロジェクタ自動OFF
{
    public class CProjectorData
    {
        public string Name = "";
        public string IpAddress = "";
        /// <summary>
        /// 4352 is the standard PJLink TCP port.
        /// </summary>
        public int PortNo = 4352;
        public string Password = "PJLINK_PASSWORD";                         // パスワード
        public bool Active;
        public bool PowerAutoOn = false;                                    // 自動電源ON許可 
        public DateTime PowerOnTime = new DateTime(2000, 1, 1, 18, 0, 0);   // 自動電源ON時刻
        public bool PowerAutoOff = true;                                    // 自動電源OFF許可
        public DateTime PowerOffTime = new DateTime(2000, 1, 1, 18, 0, 0);  // 自動電源OFF時刻 
        public int LampWarnTime = 2000;                                     // ランプ警告累積時間 単位時間
        internal bool PoweOnReqDisable = false;                             // 電源ON禁止
        internal bool PoweOffReqDisable = false;                            // 電源OFF禁止
        internal CCommandData TxCommand;
        internal bool Power;
        public int LampTime1;
        public int LampTime2;
        /// <summary>
        /// Set on every POWR or LAMP reply that is applied, whether or not the value changed.
        /// </summary>
        internal bool Update = false;

        public CProjectorData()
        {
        }

        
        /// <summary>
        /// Copies only Name, IpAddress, PortNo and Password; schedule, flags and state keep their
        /// defaults.
        /// </summary>
        internal static CProjectorData Copy(CProjectorData CData)
        {
            CProjectorData Data = new CProjectorData()
            { Name = CData.Name,
               IpAddress = CData.IpAddress,
               PortNo = CData.PortNo,
               Password = CData.Password,
                
            };

            return Data;
        }


        internal void SetState(CCommandData RxData)
        {
            if (RxData.Separator == "=")
            {
                switch (RxData.Parameter)
                {
                    case "ERR1":
                    case "ERR2":
                    case "ERR3":
                    case "ERR4":

                        break;
                    // An "OK" to a set command (separator " ") applies the sent parameter: sending
                    // "POWR 0" and getting "POWR=OK" sets Power false.
                    case "OK":
                        if (TxCommand.Separator == " ")
                        {
                            SetState2(TxCommand);
                        }
                        break;
                    // Any other parameter is a query answer applied directly: "POWR=1" sets Power
                    // true.
                    default:
                        if (RxData.Separator == "=")
                        {
                            SetState2(RxData);
                        }
                        break;
                }
            }
        }


        private void SetState2(CCommandData Data)
        {
            string LampString;
            switch (Data.Command)
            {
                case "POWR":
                    switch (Data.Parameter)
                    {
                        // Other values, such as "2", leave Power as it was but still set Update.
                        case "1":
                            Power = true;
                            break;
                        case "0":
                            Power = false;
                            break;
                    }
                    Update = true;

                    break;
                case "LAMP":
                    LampString = Data.Parameter;
                    // Runs once; the loop only gives early break exits. A parameter such as "1200
                    // 1 300 0" sets LampTime1 to 1200, skips the "1", and sets LampTime2 to 300.
                    // With "1200 1" only LampTime1 changes.
                    while (true)
                    {
                        int Pos = LampString.IndexOf(" ");
                        // A missing space (-1) or a leading space (0) stops parsing.
                        if (Pos <= 0)
                        {
                            break;
                        }
                        LampTime1 = CFunction.ObjectToInt(LampString.Substring(0, Pos));
                        LampString = LampString.Substring(Pos + 1);
                        Pos = LampString.IndexOf(" ");
                        if (Pos <= 0)
                        {
                            break;
                        }
                        LampString = LampString.Substring(Pos + 1);
                        Pos = LampString.IndexOf(" ");
                        if (Pos <= 0)
                        {
                            break;
                        }
                        LampTime2 = CFunction.ObjectToInt(LampString.Substring(0, Pos));
                        break;
                    }
                    Update = true;

                    break;
                default:
                    break;
            }                                                                                                           
        }
    }
}
