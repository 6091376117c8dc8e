// Stand-in for the phone: launches the app's launcher activity, reads typed commands, one a line,
// and prints the screen after each.
using System;
using Android;

var phone = new Phone(typeof(AnimalSounds.Resource).Assembly);
phone.Launch();
phone.RunQueue();
Console.WriteLine(Phone.Help + "\n" + phone.Screen());
for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
{
    Console.WriteLine(line.Trim() == "" ? "" : phone.Do(line));
}
