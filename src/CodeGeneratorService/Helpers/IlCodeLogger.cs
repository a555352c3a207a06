using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.Helpers
{
    public class IlCodeLogger : System.IDisposable
    {
        private const string FileName = "IlCode_downloaded.txt";
        private readonly bool _logInFile;

        private readonly List<string> _ilLines;

        public List<string> IlLines
        {
            get { return _ilLines; }
        }

        public IlCodeLogger(bool logInFile)
        {
            _logInFile = logInFile;
            _ilLines = new List<string>();
        }

        public void OpenGrafcetSection(int sectionNumber, ushort grafcetNumber)
        {
            _ilLines.Add(string.Format("SECTION='{0}' DISPLAY='Grafcet' GRAFCETNUMBER='{1}'", sectionNumber, grafcetNumber));
        }

        public void OpenIlSection(int sectionNumber)
        {
            _ilLines.Add(string.Format("SECTION='{0}' DISPLAY='IL'", sectionNumber));
        }

        public void CloseSection()
        {
            _ilLines.Add("END SECTION");
            _ilLines.Add(string.Empty);
        }

        public void AddIlLine(string ilLine)
        {
            _ilLines.Add(string.Format("      {0}", ilLine));
        }

        public void AddIlLines(IEnumerable<string> ilLines)
        {
            foreach (var line in ilLines)
            {
                AddIlLine(line);
            }
        }

        public void Dispose()
        {            
        }
    }
}
