/*
 * Exposes one static method returning the byte array from MyTimestamp.getTimestamp directly.
 */
using System;
using BudgetCompile.Library.Help;

namespace BudgetCompile.Library
{
    public class ClassHelper
    {
        public static Byte[] GetTimestamp()
        {
            return MyTimestamp.getTimestamp();
        }
    }
}
