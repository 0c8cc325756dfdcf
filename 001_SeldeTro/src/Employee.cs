using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;

namespace SeldeTro
{
    public partial class Employee : INotifyPropertyChanged
    {
        private bool _selected;

        private string _name;

        private string _designation;

        private string _mail;

        private string _trust;

        private string _status;

        private int _proficiency;

        private int _salary;

        private string _address;

        private string _gender;

        private DateTime _doj;

        private string _location;

        /// <summary>
        /// Backing field for PropertyChanged; the add and remove helpers swap it with
        /// Interlocked.CompareExchange rather than a lock.
        /// </summary>
        private PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// Sixteen slots; the index of each entry is fixed in InitializeSetterTable, and each slot
        /// must be cast back to the exact pointer type stored there.
        /// </summary>
        private static nint[] setterTable;

        private static TimeSpan firstInterval;

        private static nint[] firstAuxTable;

        private static nint[] dojGetterTable;

        private static nint[] dojRaiserTable;

        private static TimeSpan secondInterval;

        private static DateTime referenceDate;

        private static nint[] secondAuxTable;

        private static nint[] selectedGetterTable;

        private static nint[] selectedRaiserTable;

        private static nint[] nameGetterTable;

        private static nint[] nameRaiserTable;

        private static nint[] designationGetterTable;

        private static nint[] designationRaiserTable;

        private static nint[] mailGetterTable;

        private static nint[] mailRaiserTable;

        private static nint[] locationGetterTable;

        private static nint[] trustworthinessGetterTable;

        private static nint[] locationRaiserTable;

        private static nint[] statusGetterTable;

        private static nint[] trustworthinessRaiserTable;

        private static nint[] proficiencyGetterTable;

        private static nint[] statusRaiserTable;

        private static nint[] salaryGetterTable;

        private static nint[] proficiencyRaiserTable;

        private static nint[] addressGetterTable;

        private static nint[] salaryRaiserTable;

        private static nint[] genderGetterTable;

        private static nint[] addressRaiserTable;

        private static nint[] thirdAuxTable;

        private static nint[] eventHelperTable;

        /// <summary>
        /// Assigns through the property, not the field, so the change notification fires.
        /// </summary>
        private static void SetDesignation(Employee employee, string value)
        {
            employee.Designation = value;
        }

        private static void SetSelected(Employee employee, bool value)
        {
            employee.Selected = value;
        }

        private static void SetSalary(Employee employee, int value)
        {
            employee.Salary = value;
        }

        private static void SetDoj(Employee employee, DateTime value)
        {
            employee.DOJ = value;
        }

        private static void SetLocation(Employee employee, string value)
        {
            employee.Location = value;
        }

        /// <summary>
        /// Slot order is a contract with every caller that indexes this table: 1 to 11 are property
        /// setters, 12 and 13 build dates, 14 picks a random date and 15 sets DOJ. Moving an entry
        /// silently calls the wrong function.
        /// </summary>
        private static unsafe void InitializeSetterTable()
        {
            setterTable = new nint[16];
            // The signature differs from the other slots, so callers must use this exact pointer
            // type for slot 0.
            setterTable[0] = (nint)(delegate*<object, void>)(&AsyncTaskCacheDebugActivityId);
            setterTable[1] = (nint)(delegate*<Employee, bool, void>)(&SetSelected);
            setterTable[2] = (nint)(delegate*<Employee, string, void>)(&SetEmployeeName);
            setterTable[3] = (nint)(delegate*<Employee, string, void>)(&SetDesignation);
            setterTable[4] = (nint)(delegate*<Employee, string, void>)(&SetMail);
            setterTable[5] = (nint)(delegate*<Employee, string, void>)(&SetLocation);
            setterTable[6] = (nint)(delegate*<Employee, string, void>)(&SetTrustworthiness);
            setterTable[7] = (nint)(delegate*<Employee, string, void>)(&SetStatus);
            setterTable[8] = (nint)(delegate*<Employee, int, void>)(&SetSoftwareProficiency);
            setterTable[9] = (nint)(delegate*<Employee, int, void>)(&SetSalary);
            setterTable[10] = (nint)(delegate*<Employee, string, void>)(&SetAddress);
            setterTable[11] = (nint)(delegate*<Employee, string, void>)(&SetGender);
            // Slots 12 and 13 both return a boxed DateTime; the DateTime constructor throws
            // ArgumentOutOfRangeException on an invalid year, month or day, such as 2023-02-30.
            setterTable[12] = (nint)(delegate*<int, int, int, object>)(&CreateJoinDate);
            setterTable[13] = (nint)(delegate*<int, int, int, object>)(&CreateDate);
            // Passes start and end unchanged to the instance method GetRandomDateTime.
            setterTable[14] = (nint)(delegate*<Employee, DateTime, DateTime, DateTime>)(&CallGetRandomDateTime);
            setterTable[15] = (nint)(delegate*<Employee, DateTime, void>)(&SetDoj);
        }

        private static DateTime CallGetRandomDateTime(Employee employee, DateTime start, DateTime end)
        {
            return employee.GetRandomDateTime(start, end);
        }

        /// <summary>
        /// Reads the elapsed value that SelectDayState left in the shared ref, so it must run after
        /// that method. Under 30 days gives 3, otherwise 4; for example, 45 days gives 4. The
        /// returned string is always null.
        /// </summary>
        private static string SelectMonthState(ref int nextState, ref int secondState, ref int thirdState, ref TimeSpan elapsed, ref DefaultInterpolatedStringHandler handler, ref object boxed, Employee employee)
        {
            // The arithmetic maps the condition to offsets: if elapsed is under the threshold, (1
            // - 1) * -1 = 0; otherwise (0 - 1) * -1 = 1. That offset is then added to the base 3.
            int state = (((!(elapsed.TotalDays >= 30.0)) ? 1 : 0) + -1) * -1 * 1 + 3;
            nextState = state;
            string result = default(string);
            return result;
        }

        private static void SetAddress(Employee employee, string value)
        {
            employee.Address = value;
        }

        /// <summary>
        /// Runs once, before first use of the type. InitializeSetterTable comes last, and the event
        /// table is built early, before any instance can raise a notification.
        /// </summary>
        static Employee()
        {
            CMSSECTIONIDCOMPATIBLEFRAMEWORKSSECTIONTokenOwner();
            InitializeEventTable();
            IProgIdRedirectionEntryUSEnglish();
            ICustomDebuggerNotificationEncodedArgument();
            InitializeAddressRaiserTable();
            InitializeGenderGetterTable();
            InitializeSalaryRaiserTable();
            InitializeAddressGetterTable();
            InitializeProficiencyRaiserTable();
            InitializeSalaryGetterTable();
            InitializeStatusRaiserTable();
            InitializeProficiencyGetterTable();
            InitializeTrustworthinessRaiserTable();
            InitializeStatusGetterTable();
            InitializeLocationRaiserTable();
            InitializeTrustworthinessGetterTable();
            InitializeLocationGetterTable();
            InitializeMailRaiserTable();
            InitializeMailGetterTable();
            InitializeDesignationRaiserTable();
            InitializeDesignationGetterTable();
            InitializeNameRaiserTable();
            InitializeNameGetterTable();
            InitializeSelectedRaiserTable();
            InitializeSelectedGetterTable();
            EventSourceOptionsNumberBufferToDecimal();
            InitializeDojRaiserTable();
            InitializeDojGetterTable();
            InitializeSetterTable();
        }

        private static void SetSoftwareProficiency(Employee employee, int value)
        {
            employee.SoftwareProficiency = value;
        }

        private static void SetMail(Employee employee, string value)
        {
            employee.Mail = value;
        }

        private static void SetEmployeeName(Employee employee, string value)
        {
            employee.EmployeeName = value;
        }

        private static void SetGender(Employee employee, string value)
        {
            employee.Gender = value;
        }

        /// <summary>
        /// First step of the elapsed-time chain: it computes time since DOJ from local DateTime.Now
        /// and stores it in elapsed for the month and year steps. Under 1 day gives 1, otherwise 2.
        /// A DOJ in the future makes elapsed negative, which also gives 1.
        /// </summary>
        private static string SelectDayState(ref int nextState, ref int secondState, ref int thirdState, ref TimeSpan elapsed, ref DefaultInterpolatedStringHandler handler, ref object boxed, Employee employee)
        {
            // Local time is used on both sides only if _doj was stored as local time; a UTC value
            // would shift the result by the zone offset.
            TimeSpan timeSpan = DateTime.Now - employee._doj;
            elapsed = timeSpan;
            int state = (((!(elapsed.TotalDays >= 1.0)) ? 1 : 0) + -1) * -1 * 1 + 1;
            nextState = state;
            string result = default(string);
            return result;
        }

        /// <summary>
        /// Also depends on elapsed already being set. Under 365 days gives 5, otherwise 6; 365 is a
        /// fixed day count, so a leap year's 366th day still counts as 6.
        /// </summary>
        private static string SelectYearState(ref int nextState, ref int secondState, ref int thirdState, ref TimeSpan elapsed, ref DefaultInterpolatedStringHandler handler, ref object boxed, Employee employee)
        {
            int state = (((!(elapsed.TotalDays >= 365.0)) ? 1 : 0) + -1) * -1 * 1 + 5;
            nextState = state;
            string result = default(string);
            return result;
        }

        private static void SetTrustworthiness(Employee employee, string value)
        {
            employee.Trustworthiness = value;
        }

        private static void SetStatus(Employee employee, string value)
        {
            employee.Status = value;
        }

        /// <summary>
        /// Returns the date boxed as object so it fits the object-returning slot type in
        /// setterTable.
        /// </summary>
        private static object CreateDate(int year, int month, int day)
        {
            return new DateTime(year, month, day);
        }

        private static object CreateJoinDate(int year, int month, int day)
        {
            return new DateTime(year, month, day);
        }

        private static DateTime GetDoj(Employee employee)
        {
            return employee._doj;
        }

        private static unsafe void InitializeDojGetterTable()
        {
            dojGetterTable = new nint[1];
            dojGetterTable[0] = (nint)(delegate*<Employee, DateTime>)(&GetDoj);
        }

        private static void RaiseDojChanged(Employee employee, string propertyName)
        {
            employee.RaisePropertyChanged(propertyName);
        }

        private static unsafe void InitializeDojRaiserTable()
        {
            dojRaiserTable = new nint[1];
            dojRaiserTable[0] = (nint)(delegate*<Employee, string, void>)(&RaiseDojChanged);
        }

        /// <summary>
        /// Each call returns a new Random; values come from Random's own seeding, not from a shared
        /// instance.
        /// </summary>
        private static Random CreateRandom()
        {
            return new Random();
        }

        private static TimeSpan Subtract(DateTime left, DateTime right)
        {
            return left - right;
        }

        /// <summary>
        /// Takes the span by ref only to avoid a copy; the span is not changed.
        /// </summary>
        private static double GetTotalDays(ref TimeSpan span)
        {
            return span.TotalDays;
        }

        /// <summary>
        /// The result is in the range 0 to maxValue - 1. A negative maxValue throws
        /// ArgumentOutOfRangeException, and zero returns 0.
        /// </summary>
        private static int NextRandom(Random random, int maxValue)
        {
            return random.Next(maxValue);
        }

        /// <summary>
        /// DateTime is immutable, so the passed date is unchanged and the new value is returned. A
        /// result outside DateTime's range throws ArgumentOutOfRangeException.
        /// </summary>
        private static DateTime AddDays(ref DateTime date, double days)
        {
            return date.AddDays(days);
        }

        /// <summary>
        /// Same as AddDays: it returns a new value and throws if the result falls outside
        /// DateTime's range.
        /// </summary>
        private static DateTime AddSeconds(ref DateTime date, double seconds)
        {
            return date.AddSeconds(seconds);
        }

        private static bool GetSelected(Employee employee)
        {
            return employee._selected;
        }

        private static unsafe void InitializeSelectedGetterTable()
        {
            selectedGetterTable = new nint[1];
            selectedGetterTable[0] = (nint)(delegate*<Employee, bool>)(&GetSelected);
        }

        private static void RaiseSelectedChanged(Employee employee, string propertyName)
        {
            employee.RaisePropertyChanged(propertyName);
        }

        private static unsafe void InitializeSelectedRaiserTable()
        {
            selectedRaiserTable = new nint[1];
            selectedRaiserTable[0] = (nint)(delegate*<Employee, string, void>)(&RaiseSelectedChanged);
        }

        private static string GetEmployeeName(Employee employee)
        {
            return employee._name;
        }

        private static unsafe void InitializeNameGetterTable()
        {
            nameGetterTable = new nint[1];
            nameGetterTable[0] = (nint)(delegate*<Employee, string>)(&GetEmployeeName);
        }

        private static void RaiseEmployeeNameChanged(Employee employee, string propertyName)
        {
            employee.RaisePropertyChanged(propertyName);
        }

        private static unsafe void InitializeNameRaiserTable()
        {
            nameRaiserTable = new nint[1];
            nameRaiserTable[0] = (nint)(delegate*<Employee, string, void>)(&RaiseEmployeeNameChanged);
        }

        private static string GetDesignation(Employee employee)
        {
            return employee._designation;
        }

        private static unsafe void InitializeDesignationGetterTable()
        {
            designationGetterTable = new nint[1];
            designationGetterTable[0] = (nint)(delegate*<Employee, string>)(&GetDesignation);
        }

        private static void RaiseDesignationChanged(Employee employee, string propertyName)
        {
            employee.RaisePropertyChanged(propertyName);
        }

        private static unsafe void InitializeDesignationRaiserTable()
        {
            designationRaiserTable = new nint[1];
            designationRaiserTable[0] = (nint)(delegate*<Employee, string, void>)(&RaiseDesignationChanged);
        }

        private static string GetMail(Employee employee)
        {
            return employee._mail;
        }

        private static unsafe void InitializeMailGetterTable()
        {
            mailGetterTable = new nint[1];
            mailGetterTable[0] = (nint)(delegate*<Employee, string>)(&GetMail);
        }

        private static void RaiseMailChanged(Employee employee, string propertyName)
        {
            employee.RaisePropertyChanged(propertyName);
        }

        private static unsafe void InitializeMailRaiserTable()
        {
            mailRaiserTable = new nint[1];
            mailRaiserTable[0] = (nint)(delegate*<Employee, string, void>)(&RaiseMailChanged);
        }

        private static string GetLocation(Employee employee)
        {
            return employee._location;
        }

        private static unsafe void InitializeLocationGetterTable()
        {
            locationGetterTable = new nint[1];
            locationGetterTable[0] = (nint)(delegate*<Employee, string>)(&GetLocation);
        }

        private static string GetTrustworthiness(Employee employee)
        {
            return employee._trust;
        }

        private static unsafe void InitializeTrustworthinessGetterTable()
        {
            trustworthinessGetterTable = new nint[1];
            trustworthinessGetterTable[0] = (nint)(delegate*<Employee, string>)(&GetTrustworthiness);
        }

        private static void RaiseLocationChanged(Employee employee, string propertyName)
        {
            employee.RaisePropertyChanged(propertyName);
        }

        private static unsafe void InitializeLocationRaiserTable()
        {
            locationRaiserTable = new nint[1];
            locationRaiserTable[0] = (nint)(delegate*<Employee, string, void>)(&RaiseLocationChanged);
        }

        private static string GetStatus(Employee employee)
        {
            return employee._status;
        }

        private static unsafe void InitializeStatusGetterTable()
        {
            statusGetterTable = new nint[1];
            statusGetterTable[0] = (nint)(delegate*<Employee, string>)(&GetStatus);
        }

        private static void RaiseTrustworthinessChanged(Employee employee, string propertyName)
        {
            employee.RaisePropertyChanged(propertyName);
        }

        private static unsafe void InitializeTrustworthinessRaiserTable()
        {
            trustworthinessRaiserTable = new nint[1];
            trustworthinessRaiserTable[0] = (nint)(delegate*<Employee, string, void>)(&RaiseTrustworthinessChanged);
        }

        private static int GetSoftwareProficiency(Employee employee)
        {
            return employee._proficiency;
        }

        private static unsafe void InitializeProficiencyGetterTable()
        {
            proficiencyGetterTable = new nint[1];
            proficiencyGetterTable[0] = (nint)(delegate*<Employee, int>)(&GetSoftwareProficiency);
        }

        private static void RaiseStatusChanged(Employee employee, string propertyName)
        {
            employee.RaisePropertyChanged(propertyName);
        }

        private static unsafe void InitializeStatusRaiserTable()
        {
            statusRaiserTable = new nint[1];
            statusRaiserTable[0] = (nint)(delegate*<Employee, string, void>)(&RaiseStatusChanged);
        }

        private static int GetSalary(Employee employee)
        {
            return employee._salary;
        }

        private static unsafe void InitializeSalaryGetterTable()
        {
            salaryGetterTable = new nint[1];
            salaryGetterTable[0] = (nint)(delegate*<Employee, int>)(&GetSalary);
        }

        private static void RaiseSoftwareProficiencyChanged(Employee employee, string propertyName)
        {
            employee.RaisePropertyChanged(propertyName);
        }

        private static unsafe void InitializeProficiencyRaiserTable()
        {
            proficiencyRaiserTable = new nint[1];
            proficiencyRaiserTable[0] = (nint)(delegate*<Employee, string, void>)(&RaiseSoftwareProficiencyChanged);
        }

        private static string GetAddress(Employee employee)
        {
            return employee._address;
        }

        private static unsafe void InitializeAddressGetterTable()
        {
            addressGetterTable = new nint[1];
            addressGetterTable[0] = (nint)(delegate*<Employee, string>)(&GetAddress);
        }

        private static void RaiseSalaryChanged(Employee employee, string propertyName)
        {
            employee.RaisePropertyChanged(propertyName);
        }

        private static unsafe void InitializeSalaryRaiserTable()
        {
            salaryRaiserTable = new nint[1];
            salaryRaiserTable[0] = (nint)(delegate*<Employee, string, void>)(&RaiseSalaryChanged);
        }

        private static string GetGender(Employee employee)
        {
            return employee._gender;
        }

        private static unsafe void InitializeGenderGetterTable()
        {
            genderGetterTable = new nint[1];
            genderGetterTable[0] = (nint)(delegate*<Employee, string>)(&GetGender);
        }

        private static void RaiseAddressChanged(Employee employee, string propertyName)
        {
            employee.RaisePropertyChanged(propertyName);
        }

        private static unsafe void InitializeAddressRaiserTable()
        {
            addressRaiserTable = new nint[1];
            addressRaiserTable[0] = (nint)(delegate*<Employee, string, void>)(&RaiseAddressChanged);
        }

        private static PropertyChangedEventHandler GetHandlerForAdd(Employee employee)
        {
            return employee._propertyChanged;
        }

        /// <summary>
        /// Delegate.Combine returns a new invocation list. A null on either side returns the other
        /// side, so the first subscriber starts from a null field.
        /// </summary>
        private static Delegate CombineHandlers(Delegate first, Delegate second)
        {
            return Delegate.Combine(first, second);
        }

        /// <summary>
        /// Returns a ref to the instance's own handler field so the compare-exchange works on the
        /// field directly, not on a copy. The handle and arguments parameters are not read.
        /// </summary>
        private static ref PropertyChangedEventHandler HandlerFieldForAdd(object target, nint handle, object[] arguments)
        {
            return ref ((Employee)target)._propertyChanged;
        }

        /// <summary>
        /// Returns the value found before the swap. The swap happened only if that value equals
        /// comparand; otherwise another thread changed the field, and the combine has to be redone
        /// from the fresh value.
        /// </summary>
        private static PropertyChangedEventHandler ExchangeHandlerForAdd(ref PropertyChangedEventHandler location, PropertyChangedEventHandler value, PropertyChangedEventHandler comparand)
        {
            return Interlocked.CompareExchange(ref location, value, comparand);
        }

        private static PropertyChangedEventHandler GetHandlerForRemove(Employee employee)
        {
            return employee._propertyChanged;
        }

        /// <summary>
        /// Delegate.Remove drops the last occurrence of value. Removing the only handler gives
        /// null, and removing a handler that is not subscribed returns source unchanged.
        /// </summary>
        private static Delegate RemoveFromHandlers(Delegate source, Delegate value)
        {
            return Delegate.Remove(source, value);
        }

        private static ref PropertyChangedEventHandler HandlerFieldForRemove(object target, nint handle, object[] arguments)
        {
            return ref ((Employee)target)._propertyChanged;
        }

        /// <summary>
        /// Same compare-exchange contract as for adding: a mismatch with comparand means the
        /// removal did not take effect.
        /// </summary>
        private static PropertyChangedEventHandler ExchangeHandlerForRemove(ref PropertyChangedEventHandler location, PropertyChangedEventHandler value, PropertyChangedEventHandler comparand)
        {
            return Interlocked.CompareExchange(ref location, value, comparand);
        }

        /// <summary>
        /// The handler is read once into a local value, so a concurrent unsubscribe cannot change
        /// the list while it is being invoked.
        /// </summary>
        private static PropertyChangedEventHandler GetHandlerForRaise(Employee employee)
        {
            return employee._propertyChanged;
        }

        private static PropertyChangedEventArgs CreateEventArgs(string propertyName)
        {
            return new PropertyChangedEventArgs(propertyName);
        }

        /// <summary>
        /// Throws NullReferenceException when there are no subscribers, so callers must check the
        /// handler for null first. An exception from any subscriber stops the remaining handlers in
        /// the list.
        /// </summary>
        private static void InvokeHandler(PropertyChangedEventHandler handler, object sender, PropertyChangedEventArgs args)
        {
            handler(sender, args);
        }

        /// <summary>
        /// Raise pipeline order: slot 0 reads the handler, slot 1 builds the args, slot 2 invokes.
        /// </summary>
        private static unsafe void InitializeEventTable()
        {
            eventHelperTable = new nint[3];
            eventHelperTable[0] = (nint)(delegate*<Employee, PropertyChangedEventHandler>)(&GetHandlerForRaise);
            eventHelperTable[1] = (nint)(delegate*<string, PropertyChangedEventArgs>)(&CreateEventArgs);
            eventHelperTable[2] = (nint)(delegate*<PropertyChangedEventHandler, object, PropertyChangedEventArgs, void>)(&InvokeHandler);
        }
    }
}
