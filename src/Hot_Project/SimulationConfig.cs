/*
 * Plain data holder: an int array and two int settings.
 */
namespace Hot_Project
{
    public class SimulationConfig
    {
        public int[] HeroPool;
        public int PlayTimes;
        public int TimeScale;
    }
}
