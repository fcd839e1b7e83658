/*
 * Holds one command as plain public fields, all set together by the constructor: command text,
 * separator, parameter and a ViewReq flag.
 */
namespace プロジェクタ自動OFF
{
    public class CCommandData
    {
        public string Command;
        public string Separator;
        public string Parameter;
        public bool ViewReq;

        public CCommandData(string _Command, string _Separator, string _Parameter, bool _ViewReq)
        {
            Command = _Command;
            Separator = _Separator;
            Parameter = _Parameter;
            ViewReq = _ViewReq;
            return;
        }
    }
}
