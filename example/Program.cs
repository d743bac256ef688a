/*
 * Runs text commands from standard input, printing the screen after each.
 */
using System;

Scene scene = new Scene();
Console.Write(scene.Show());
string line;
while ((line = Console.ReadLine()) != null)
{
    scene.Command(line);
    Console.Write(scene.Show());
}
