/*
 * Holds an SMS text and a list of recipient strings.
 */
using System.Collections.Generic;

namespace WelteRen
{
    public class SmsConfig
    {

        public SmsConfig()
        {
            // Starts as an empty list so recipients can be added right after construction.
            this.Recepients = new List<string>();

        }

        public string SmsText { get; set; }
        public List<string> Recepients { get; set; }
    }
}
