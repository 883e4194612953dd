/*
 * Entry point that prints the last character of a sample card string, its suit icon.
 */
using System;
using CardLib.Model;
using CardLib.Utilities;

namespace CardLib
{
    class Program
    {
        static void Main(string[] args)
        {
            string s = "5♦";
            Console.WriteLine("----> " + s.Substring(s.Length - 1));
        }
    }
}
