/*
 * Sleeps the current thread for the milliseconds given in the first argument, and prints any
 * exception's message instead.
 */
using System;
using System.Threading;

namespace wait
{
    class Program
    {

        static void Main(string[] args)
        {
            try
            {
                // A missing or non-numeric argument throws here and is caught below; a value of -1
                // makes Sleep wait forever.
                int millisekunden = int.Parse(args[0]);
                Thread.Sleep(millisekunden);
            }
            catch (Exception fehlermeldung)
            {
                Console.Write(fehlermeldung.Message);
            }
        }
    }
}
