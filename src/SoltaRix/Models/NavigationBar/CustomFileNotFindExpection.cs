/*
 * An Exception subtype that only forwards its message string to the base constructor.
 */
using System;

namespace SoltaRix.Models.NavigationBar
{
    public class CustomFileNotFindExpection : Exception
    {
        public CustomFileNotFindExpection(string ex)
            : base(ex)
        { }
    }
}
