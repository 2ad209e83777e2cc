/*
 * Runs one engine and one equipment link through start, enable, disable and stop, printing the
 * comm state after each step. The engine starts before the equipment and stops after it.
 */
using System;
using System.IO;
using ObdeLia;

// Starts the library and one equipment link, enables communication, prints the comm state, stops.
class Program
{
    static int Main()
    {
        var engine = new PrilavelEngine(1, null);
        engine.common_log_path = Path.GetTempPath();
        engine.common_log_file = "obdelia-example.log";
        if (engine.start() < 0) { Console.WriteLine("engine start failed"); return 1; }

        var eq = new PrilavelEquipment(0, "example/equipment.cfg", 0);
        int rt = eq.start("");
        Console.WriteLine("equipment start: " + rt);
        // On this early exit the engine, already started, is stopped too, and 1 is returned.
        if (rt < 0) { engine.stop(); return 1; }
        Console.WriteLine("comm state: " + eq.get_comm_state());

        // The callback prints the end status it is passed and returns 0.
        eq.enable((id, status, upara) => { Console.WriteLine("enabled: end_status " + status); return 0; }, 0);
        Console.WriteLine("comm state: " + eq.get_comm_state());

        eq.disable(0, (id, status, upara) => { Console.WriteLine("disabled: end_status " + status); return 0; }, 0);
        Console.WriteLine("comm state: " + eq.get_comm_state());

        eq.stop();
        engine.stop();
        return 0;
    }
}
