/*
 * Sleeps for the first argument's number of seconds, or exits without arguments.
 */
using System;
using System.Threading;

namespace MSSSSleep {
  class Program {

    static void Main(string[] args) {
      if(args.Length > 0) {
        // Non-numeric text throws FormatException.
        int time = Convert.ToInt32(args[0], 10);
        Thread.Sleep(time* 1000);
      }
    }
  }
}
