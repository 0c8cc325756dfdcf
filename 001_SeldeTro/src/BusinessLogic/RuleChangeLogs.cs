/*
 * Defines a rule change log type holding only private fields.
 */
using System;




namespace SeldeTro.BusinessLogic
{
public class RuleChangeLogs
    {
        int Id;
        int RunningAppId;
        string OldValue;
        string NewValue;
        DateTime? SsurceTime;
    

}
}
