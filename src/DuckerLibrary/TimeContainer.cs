/*
 * Holds a ducked duration, a fade-in duration and a Triggered flag that starts false.
 */
using System;

namespace DuckerLibrary {
    public class TimeContainer {
        public TimeSpan TimeDucked { get; set; }
        public TimeSpan TimeFadeIn { get; set; }
        public Boolean Triggered { get; set; }

        public TimeContainer(TimeSpan td, TimeSpan tfi) {
            TimeDucked = td;
            TimeFadeIn = tfi;
            Triggered = false;
        }
    }
}
