// Stand-in for the phone's screen and touch: runs the Ray app on Android.Device.Phone; device commands on stdin, one a line, the screen after each.
using System;
using Android.Device;

// Any line that is not a device command ends in the crash handler, not in the per-line "error:"
// output.
try
{
    var phone = new Phone(typeof(Ray.LoginActivity).Assembly);
    Console.WriteLine(phone.Run("screen"));
    string line;
    while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
    {
        if (line.Trim() == "") continue;
        Console.WriteLine();
        try { Console.WriteLine(phone.Run(line)); }
        catch (DeviceException e) { Console.WriteLine("error: " + e.Message); }
    }
    return 0;
}
catch (Exception e)
{
    Console.WriteLine("crash: " + e);
    return 1;
}
