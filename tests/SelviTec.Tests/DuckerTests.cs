/*
 * Drives Ducker from start to finish. Each test starts processes through StandIn and writes lines
 * of a process ID followed by its peak and, optionally, its volume (a microphone line starts with
 * "mic"). It then builds a Ducker, which reads those sessions, and calls Tick itself to move the
 * ducking forward. Checks read session volumes and thresholds, the events Ducker raises, and the
 * entries in Logger. WaitFor polls for changes that arrive on other threads, and StandIn is
 * disposed at the end of each test.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DuckerLibrary;
using Xunit;

namespace SelviTec.Tests
{
    /// <summary>
    /// The jobs through Ducker, as the program joins it, on the stand-in audio system.
    /// </summary>
    public class DuckerTests
    {
        /// <summary>
        /// A Ducker over a trigger session and a target session, each line's peak and volume
        /// given.
        /// </summary>
        private static Ducker Pair(StandIn audio, string trigger, string target, out DuckerASC triggerSession, out DuckerASC targetSession)
        {
            int triggerPid = audio.Start("sleep", "60");
            int targetPid = audio.Start("tail", "-f /dev/null");
            // Both lines are written before the Ducker is built, so AudioSessions already holds
            // both sessions; Single throws if a process has no session or more than one.
            audio.Write(triggerPid + " " + trigger, targetPid + " " + target);
            Ducker ducker = new Ducker();
            triggerSession = ducker.AudioSessions.Single(s => s.ProcessID == triggerPid);
            targetSession = ducker.AudioSessions.Single(s => s.ProcessID == targetPid);
            triggerSession.Trigger = true;
            targetSession.Target = true;
            return ducker;
        }

        [Fact]
        public void TriggerDucksTargetAndItFadesBackAfterTheCurve()
        {
            using (StandIn audio = new StandIn())
            {
                // The trigger peaks at 0.9, and the target peaks at 0.5 with volume 0.8.
                Ducker ducker = Pair(audio, "0.9", "0.5 0.8", out DuckerASC trigger, out DuckerASC target);
                trigger.Function.Length = 300;

                ducker.Tick(50);
                // One tick with the trigger loud takes the target to the default duck level times
                // its own volume: 0.1 × 0.8 = 0.08.
                Assert.Equal(0.1f * 0.8f, target.Volume, 3);

                // Silencing the trigger starts the fade back. WaitFor keeps ticking until the
                // volume is exactly the original 0.8 again.
                audio.Write(trigger.ProcessID + " 0", target.ProcessID + " 0.5 0.8");
                StandIn.WaitFor(() => { ducker.Tick(50); return target.Volume == 0.8f; });
            }
        }

        [Fact]
        public void TriggerBelowThresholdOrTargetBelowDuckThresholdDucksNothing()
        {
            using (StandIn audio = new StandIn())
            {
                // A trigger peaking at 0.4 must not duck. The target line has no volume, so the
                // target reads 1 throughout.
                Ducker ducker = Pair(audio, "0.4", "0.5", out DuckerASC trigger, out DuckerASC target);
                ducker.Tick(50);
                Assert.Equal(1f, target.Volume);

                // Lowering the trigger threshold to 0.3 lets the 0.4 peak count, but a
                // DuckThreshold of 0.6 is above the target's 0.5 peak, so it still must not duck.
                trigger.TriggerThreshold = 0.3f;
                target.DuckThreshold = 0.6f;
                ducker.Tick(50);
                Assert.Equal(1f, target.Volume);

                // With the duck threshold at 0 the target would qualify, so switching TriggerOn
                // off is what keeps it at 1.
                target.DuckThreshold = 0f;
                trigger.TriggerOn = false;
                ducker.Tick(50);
                Assert.Equal(1f, target.Volume);
            }
        }

        [Fact]
        public void VolumeChangedFromOutsideBecomesTheOriginalAndWidensTheLimits()
        {
            using (StandIn audio = new StandIn())
            {
                int pid = audio.Start("sleep", "60");
                // The session starts at volume 0.5. MaxVolume is then set to 0.6, and the change
                // to 0.7 is made through the line, not through the session.
                audio.Write(pid + " 0.5 0.5");
                Ducker ducker = new Ducker();
                DuckerASC session = ducker.AudioSessions.Single();
                session.MaxVolume = 0.6f;
                int changes = 0;
                // Counting MinMaxChanged shows that widening the limit raises the event exactly
                // once.
                session.MinMaxChanged += sender => changes++;

                audio.Write(pid + " 0.5 0.7");
                StandIn.WaitFor(() => session.Volume == 0.7f);
                // After the session has seen 0.7 and one Tick has run, 0.7 has to be both the new
                // OriginalVolume and the raised MaxVolume.
                ducker.Tick(50);

                Assert.Equal(0.7f, session.OriginalVolume);
                Assert.Equal(0.7f, session.MaxVolume);
                Assert.Equal(1, changes);
            }
        }

        [Fact]
        public void MinAndMaxVolumeHoldWhileDucked()
        {
            using (StandIn audio = new StandIn())
            {
                Ducker ducker = Pair(audio, "0.9", "0.5", out DuckerASC trigger, out DuckerASC target);
                // The target line has no volume, so it starts at 1; setting MaxVolume to 0.6 has
                // to pull Volume down straight away.
                target.MinVolume = 0.3f;
                target.MaxVolume = 0.6f;
                Assert.Equal(0.6f, target.Volume);

                ducker.Tick(50);
                // Ducking to the 0.1 duck level would go below 0.3, so the volume is held at
                // MinVolume.
                Assert.Equal(0.3f, target.Volume);
            }
        }

        [Fact]
        public void SessionWhoseProcessExitsLeavesWithProcessClosed()
        {
            using (StandIn audio = new StandIn())
            {
                // Five processes, each with its own session line, so five sessions are expected to
                // close.
                int[] pids = Enumerable.Range(0, 5).Select(n => audio.Start("sleep", "60")).ToArray();
                audio.Write(pids.Select(pid => pid + " 0.5 0.5").ToArray());
                Ducker ducker = new Ducker();
                List<DuckerASC> sessions = ducker.AudioSessions.ToList();
                int closed = 0;
                // ProcessClosed is counted with Interlocked because exits are raised on another
                // thread, and only sessions from the starting list count.
                ducker.ProcessClosed += s => Interlocked.Add(ref closed, sessions.Contains(s) ? 1 : 0);

                // Each exit is noticed on another thread while the timer ticks.
                foreach (int pid in pids)
                {
                    System.Diagnostics.Process.GetProcessById(pid).Kill();
                }
                System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
                // The tick loop stops after 10 seconds, so a missed event fails the assertion
                // instead of hanging the test.
                while (closed < pids.Length && watch.ElapsedMilliseconds < 10000)
                {
                    ducker.Tick(50);
                }
                Assert.Equal(pids.Length, closed);
                Assert.Empty(ducker.AudioSessions);
            }
        }

        [Fact]
        public void NewLineRaisesNewSessionWithItsTemplate()
        {
            using (StandIn audio = new StandIn())
            {
                int first = audio.Start("sleep", "60");
                audio.Write(first + " 0.5");
                Ducker ducker = new Ducker();
                // The session is made a target, and the Ducker's sessions and microphone are saved
                // as template "t" and applied through Settings. A later session can then pick up
                // that state.
                ducker.AudioSessions.Single().Target = true;
                Settings settings = new Settings();
                settings.AddTemplate("t", SaveLoad.Templates(ducker.AudioSessions, ducker.Mic));
                ducker.Settings("t", settings);
                DuckerASC added = null;
                ducker.NewSession += s => added = s;

                int second = audio.Start("sleep", "60");
                // Repeating the first line keeps that session. Only the second process is new, and
                // NewSession is expected to report it.
                audio.Write(first + " 0.5", second + " 0.5");
                StandIn.WaitFor(() => added != null);
                Assert.Equal(second, added.ProcessID);
                Assert.Equal("sleep", added.Name);
                // The new session has another process ID but the same name, sleep, and is expected
                // to come out a target from the template.
                Assert.True(added.Target);
                Assert.Contains(added, ducker.AudioSessions);
            }
        }

        [Fact]
        public void TemplateAppliedWithSettingsReachesItsSessionAndTheMicrophone()
        {
            using (StandIn audio = new StandIn())
            {
                int pid = audio.Start("sleep", "60");
                // The "mic" line gives the microphone a level of 0.2 next to the process session.
                audio.Write("mic 0.2", pid + " 0.5");
                Ducker ducker = new Ducker();
                DuckerASC session = ducker.AudioSessions.Single();
                session.Trigger = true;
                session.TriggerThreshold = 0.3f;
                ducker.Mic.Trigger = true;
                ducker.Mic.Threshold = 0.1f;
                Settings settings = new Settings();
                settings.AddTemplate("t", SaveLoad.Templates(ducker.AudioSessions, ducker.Mic));
                // Both thresholds change after the template is taken, so reading back 0.3 and 0.1
                // proves that Settings restored the template's values.
                session.TriggerThreshold = 0.5f;
                ducker.Mic.Threshold = 0.5f;
                // The trigger filter is replaced before Settings runs. The check below expects the
                // microphone to exceed its 0.1 threshold after one tick.
                settings.TriggerPeakFilter = new PeakFilter(new float[] { 1, 1, 2 }, new float[] { 0, 0 });

                ducker.Settings("t", settings);

                Assert.True(session.Trigger);
                Assert.Equal(0.3f, session.TriggerThreshold);
                Assert.True(ducker.Mic.Trigger);
                Assert.Equal(0.1f, ducker.Mic.Threshold);
                ducker.Tick(50);
                Assert.True(ducker.Mic.ThresholdExeeded());
            }
        }

        [Fact]
        public void UnRegisterStopsStateChangesReachingTheSession()
        {
            using (StandIn audio = new StandIn())
            {
                int pid = audio.Start("sleep", "60");
                audio.Write(pid + " 0.5");
                Ducker ducker = new Ducker();
                string name = ducker.AudioSessions.Single().Name + " state change";

                // Only log entries added after this index are searched, so entries from earlier
                // tests are ignored.
                int count = Logger.Log.Count;
                // A peak of 0 is expected to log the session going inactive under "<name> state
                // change".
                audio.Write(pid + " 0");
                StandIn.WaitFor(() => Entries(count).Contains(name + ": AudioSessionStateInactive"));

                ducker.UnRegister();
                count = Logger.Log.Count;
                audio.Write(pid + " 0.5");
                // A fixed wait is used because the test checks that nothing arrives; WaitFor can
                // only wait for something to happen.
                Thread.Sleep(400);
                Assert.DoesNotContain(Entries(count), e => e.StartsWith(name));
            }
        }

        /// <summary>
        /// Returns the text of each Logger entry from index from up to the current count, or an
        /// empty list if none were added.
        /// </summary>
        private static List<string> Entries(int from)
        {
            List<string> entries = new List<string>();
            for (int n = from; n < Logger.Log.Count; n++)
            {
                entries.Add(Logger.Log.getEntry(n).Text);
            }
            return entries;
        }
    }
}
