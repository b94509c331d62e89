// Plain stand-in for the Skype client's COM library (SKYPE4COMLib): there is no Skype here, so a
// call only writes the number it was asked to dial to standard output.
using System;

namespace SKYPE4COMLib
{
    public class Skype
    {
        public void PlaceCall(string target)
        {
            Console.WriteLine("Skype stand-in: calling " + target);
        }
    }
}
