/*
 * Starts and ticks the day-night clock and the season clock, always in that order.
 */
using MigblockServer.Modules.Clock;

namespace MigblockServer.Modules.Clock
{
    public static class Core
    {
        public static void Start()
        {
            DayNightClock.Start();
            SeasonClock.Start();
        }

        public static void Tick()
        {
            DayNightClock.Tick();
            SeasonClock.Tick();
        }



    }
}
