using System.Collections.ObjectModel;

namespace SeldeTro
{
    public class EmployeeViewModel
    {
        private ObservableCollection<Employee> _EmployeeDetails;
        public ObservableCollection<Employee> EmployeeDetails
        {
            get 
            {
                // While the field is unset, each read returns a new empty collection that is not
                // stored in the field, so separate reads give separate instances.
                if (_EmployeeDetails != null)
                    return _EmployeeDetails;
                    return new ObservableCollection<Employee>();
            }
            set => _EmployeeDetails = value;
        }
        /// <summary>
        /// Builds key random employees in one pass; a key of zero or less skips the loop and
        /// returns an empty collection.
        /// </summary>
        public ObservableCollection<Employee> GetEmployeeDetails(int key)
        {
            #region 使用模拟数据
            Random rd = new Random();
            ObservableCollection<Employee> lstOrders = new ObservableCollection<Employee>();

            string[] genderarr = new string[] { "Male", "Female" };
            // Ten entries, matching the rd.Next(10) index used below.
            string[] countryarr = new string[] { "Australia", "China", "France", "Germany", "India", "USA", "UK", "Canada", "Dallas", "Egypt" };
            string[] dataTypearr = new string[] { "Category", "Date", "TimeSpan", "Numeral" };
            string[] ConditionAndOrarr = new string[] { "AND", "OR" };
            string[] ShowOptionarr = new string[] { "Show", "Hide" };
            string[] hrstaffarr = new string[] { "Larry", "Levin", "Frank", "Stts" };
            string[] stafflevelarr = new string[] { "Senior Staff", "Normal Staff" };

            for (int i = 0; i < key; i++)
            {
                // Each rd.Next(n) yields 0 to n-1, so every index stays inside its array; the two
                // ranged calls give 0–99 and 0–999, since upper bounds are exclusive.
                Employee order = new Employee(true, "", genderarr[rd.Next(2)], countryarr[rd.Next(10)], dataTypearr[rd.Next(4)], ConditionAndOrarr[rd.Next(2)], ShowOptionarr[rd.Next(2)], rd.Next(0, 100), rd.Next(0, 1000), hrstaffarr[rd.Next(4)], stafflevelarr[rd.Next(2)]);

                lstOrders.Add(order);
            }
            #endregion

            return lstOrders;
        }
    }
}
