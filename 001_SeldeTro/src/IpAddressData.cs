/*
 * Keeps an address with its host name, description, first and last seen times, and sent, received
 * and total data amounts.
 */
using System;

namespace SeldeTro
{
    public class IpAddressData
    {
        private string ipAddress;
        private string hostName;
        private string description;
        private DateTime firstSeen;
        private DateTime lastSeen;
        private double dataSent;
        private double dataReceived;
        private double totalData;
    }
}
