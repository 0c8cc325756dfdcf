using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SeldeTro
{
    /// <summary>The members of the Employee grid row that its other part uses.</summary>
    public partial class Employee
    {
        /// <summary>Arguments in the order of the setter table's slots 1 to 11; the join date is drawn at random.</summary>
        public Employee(bool selected, string employeeName, string designation, string mail, string location, string trustworthiness,
            string status, int softwareProficiency, int salary, string address, string gender)
        {
            Selected = selected;
            EmployeeName = employeeName;
            Designation = designation;
            Mail = mail;
            Location = location;
            Trustworthiness = trustworthiness;
            Status = status;
            SoftwareProficiency = softwareProficiency;
            Salary = salary;
            Address = address;
            Gender = gender;
            DOJ = GetRandomDateTime(referenceDate - firstInterval, referenceDate - secondInterval);
        }

        public unsafe bool Selected
        {
            get => ((delegate*<Employee, bool>)selectedGetterTable[0])(this);
            set { _selected = value; ((delegate*<Employee, string, void>)selectedRaiserTable[0])(this, nameof(Selected)); }
        }

        public unsafe string EmployeeName
        {
            get => ((delegate*<Employee, string>)nameGetterTable[0])(this);
            set { _name = value; ((delegate*<Employee, string, void>)nameRaiserTable[0])(this, nameof(EmployeeName)); }
        }

        public unsafe string Designation
        {
            get => ((delegate*<Employee, string>)designationGetterTable[0])(this);
            set { _designation = value; ((delegate*<Employee, string, void>)designationRaiserTable[0])(this, nameof(Designation)); }
        }

        public unsafe string Mail
        {
            get => ((delegate*<Employee, string>)mailGetterTable[0])(this);
            set { _mail = value; ((delegate*<Employee, string, void>)mailRaiserTable[0])(this, nameof(Mail)); }
        }

        public unsafe string Location
        {
            get => ((delegate*<Employee, string>)locationGetterTable[0])(this);
            set { _location = value; ((delegate*<Employee, string, void>)locationRaiserTable[0])(this, nameof(Location)); }
        }

        public unsafe string Trustworthiness
        {
            get => ((delegate*<Employee, string>)trustworthinessGetterTable[0])(this);
            set { _trust = value; ((delegate*<Employee, string, void>)trustworthinessRaiserTable[0])(this, nameof(Trustworthiness)); }
        }

        public unsafe string Status
        {
            get => ((delegate*<Employee, string>)statusGetterTable[0])(this);
            set { _status = value; ((delegate*<Employee, string, void>)statusRaiserTable[0])(this, nameof(Status)); }
        }

        public unsafe int SoftwareProficiency
        {
            get => ((delegate*<Employee, int>)proficiencyGetterTable[0])(this);
            set { _proficiency = value; ((delegate*<Employee, string, void>)proficiencyRaiserTable[0])(this, nameof(SoftwareProficiency)); }
        }

        public unsafe int Salary
        {
            get => ((delegate*<Employee, int>)salaryGetterTable[0])(this);
            set { _salary = value; ((delegate*<Employee, string, void>)salaryRaiserTable[0])(this, nameof(Salary)); }
        }

        public unsafe string Address
        {
            get => ((delegate*<Employee, string>)addressGetterTable[0])(this);
            set { _address = value; ((delegate*<Employee, string, void>)addressRaiserTable[0])(this, nameof(Address)); }
        }

        public unsafe string Gender
        {
            get => ((delegate*<Employee, string>)genderGetterTable[0])(this);
            set { _gender = value; RaisePropertyChanged(nameof(Gender)); }
        }

        public unsafe DateTime DOJ
        {
            get => ((delegate*<Employee, DateTime>)dojGetterTable[0])(this);
            set { _doj = value; ((delegate*<Employee, string, void>)dojRaiserTable[0])(this, nameof(DOJ)); }
        }

        /// <summary>A random moment (whole day plus random seconds) from start up to end.</summary>
        public DateTime GetRandomDateTime(DateTime start, DateTime end)
        {
            Random random = CreateRandom();
            TimeSpan span = Subtract(end, start);
            DateTime day = AddDays(ref start, NextRandom(random, Math.Max(1, (int)GetTotalDays(ref span))));
            return AddSeconds(ref day, NextRandom(random, 86400));
        }

        private void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = GetHandlerForRaise(this);
            if (handler != null)
                InvokeHandler(handler, this, CreateEventArgs(propertyName));
        }

        /// <summary>Slot 0 of the setter table: the object part of construction; nothing to set up.</summary>
        private static void AsyncTaskCacheDebugActivityId(object instance)
        {
        }

        /// <summary>The steps of GetRandomDateTime.</summary>
        private static unsafe void CMSSECTIONIDCOMPATIBLEFRAMEWORKSSECTIONTokenOwner()
        {
            firstAuxTable = new nint[6];
            firstAuxTable[0] = (nint)(delegate*<Random>)(&CreateRandom);
            firstAuxTable[1] = (nint)(delegate*<DateTime, DateTime, TimeSpan>)(&Subtract);
            firstAuxTable[2] = (nint)(delegate*<ref TimeSpan, double>)(&GetTotalDays);
            firstAuxTable[3] = (nint)(delegate*<Random, int, int>)(&NextRandom);
            firstAuxTable[4] = (nint)(delegate*<ref DateTime, double, DateTime>)(&AddDays);
            firstAuxTable[5] = (nint)(delegate*<ref DateTime, double, DateTime>)(&AddSeconds);
        }

        /// <summary>The day / month / year steps of the time since DOJ.</summary>
        private static unsafe void IProgIdRedirectionEntryUSEnglish()
        {
            secondAuxTable = new nint[3];
            secondAuxTable[0] = (nint)(delegate*<ref int, ref int, ref int, ref TimeSpan, ref DefaultInterpolatedStringHandler, ref object, Employee, string>)(&SelectDayState);
            secondAuxTable[1] = (nint)(delegate*<ref int, ref int, ref int, ref TimeSpan, ref DefaultInterpolatedStringHandler, ref object, Employee, string>)(&SelectMonthState);
            secondAuxTable[2] = (nint)(delegate*<ref int, ref int, ref int, ref TimeSpan, ref DefaultInterpolatedStringHandler, ref object, Employee, string>)(&SelectYearState);
        }

        /// <summary>The date builders.</summary>
        private static unsafe void ICustomDebuggerNotificationEncodedArgument()
        {
            thirdAuxTable = new nint[2];
            thirdAuxTable[0] = (nint)(delegate*<int, int, int, object>)(&CreateJoinDate);
            thirdAuxTable[1] = (nint)(delegate*<int, int, int, object>)(&CreateDate);
        }

        /// <summary>Join dates fall between ten years and a month before today.</summary>
        private static void EventSourceOptionsNumberBufferToDecimal()
        {
            referenceDate = DateTime.Today;
            firstInterval = TimeSpan.FromDays(3650);
            secondInterval = TimeSpan.FromDays(30);
        }
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler seen = GetHandlerForAdd(this), before;
                do { before = seen; seen = ExchangeHandlerForAdd(ref _propertyChanged, (PropertyChangedEventHandler)CombineHandlers(before, value), before); }
                while (seen != before);
            }
            remove
            {
                PropertyChangedEventHandler seen = GetHandlerForRemove(this), before;
                do { before = seen; seen = ExchangeHandlerForRemove(ref _propertyChanged, (PropertyChangedEventHandler)RemoveFromHandlers(before, value), before); }
                while (seen != before);
            }
        }
    }
}
