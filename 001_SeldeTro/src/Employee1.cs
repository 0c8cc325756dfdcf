/*
 * Describes an employee; only the name and joining date are exposed, and DateOfJoiningComparer
 * orders rows by that date.
 */
using System;

namespace SeldeTro
{
    public class Employee1
    {
        private string name;
        private System.DateTime dateOfJoining;
        private bool isActive;
        private string department;
        /// <summary>
        /// Static, so every Employee1 shares one value.
        /// </summary>
        private static TimeSpan serviceDuration;

        public string Name { get => name; set => name = value; }
        public DateTime DateOfJoining { get => dateOfJoining; set => dateOfJoining = value; }
    }
}
