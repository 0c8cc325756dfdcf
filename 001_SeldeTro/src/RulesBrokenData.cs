/*
 * Records a timestamp, rule name and details, all in private fields.
 */
using System;

namespace SeldeTro
{
    public class RulesBrokenData
    {
        private DateTime timestamp;
        private string ruleName;
        private string details;
    }
}
