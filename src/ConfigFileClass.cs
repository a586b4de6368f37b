/*
 * Plain data holders for the program's configuration. A port name and a list of alert files are
 * stored, each alert file with its recipients. Every recipient value, including the day and hour
 * ranges, is kept as a string.
 */
using System;

namespace WelteRen
{
    class ConfigFileClass
    {
        public String PortName { get; set; }
        public AlertFileConfig[] alertConfig { get; set; }
        /// <summary>
        /// Strings start as empty, but alertConfig and recepients stay null until assigned.
        /// </summary>
        public ConfigFileClass()
        {
            PortName = "";
        }
    }

    class AlertFileConfig
    {
        public String alertFileName { get; set; }
        public Recepients[] recepients { get; set; }
        public AlertFileConfig()
        {
            alertFileName = "";
        }
    }

    class Recepients
    {
        public String SrNo { get; set; }
        public String PhNo { get; set; }
        public String DaysFrom { get; set; }
        public String DaysTo { get; set; }
        public String HrsFrom { get; set; }
        public String HrsTo { get; set; }
        public Recepients()
        {
            SrNo = "";
            PhNo = "";
            DaysFrom = "";
            DaysTo = "";
            HrsFrom = "";
            HrsTo = "";

        }
    }
}
