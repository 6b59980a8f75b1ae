// Stands in for UnityEngine.Time: the simulated clock the host steps frame by frame.
namespace UnityEngine
{
    public static class Time
    {
        static float _timeScale = 1f;

        // Scaled time; inside a fixed step, the time of that step.
        public static float time
        {
            get { return (float)(Host.InFixedStep ? Host.FixedTime : Host.ScaledTime); }
        }

        // Scaled frame time; inside a fixed step, fixedDeltaTime.
        public static float deltaTime
        {
            get { return Host.InFixedStep ? fixedDeltaTime : Host.DeltaTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return Host.UnscaledDeltaTime; }
        }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float timeScale
        {
            get { return _timeScale; }
            set { _timeScale = value < 0f ? 0f : value; }
        }
    }
}
