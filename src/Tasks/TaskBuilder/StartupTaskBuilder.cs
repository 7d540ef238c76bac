/*
 * Collects startup tasks in insertion order and runs them one after another. Add enqueues a task
 * and returns the builder for chaining. Build hands the same queue, not a copy, to a sequencer.
 * StartAsync awaits each task's CanRunAsync and, when it is true, awaits its RunAsync.
 */
using Stoercode.API;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Stoercode.Tasks.TaskBuilder
{
    public class StartupTaskBuilder
    {
        private readonly Queue<IStartupTask> _tasks;

        public StartupTaskBuilder()
        {
            _tasks = new Queue<IStartupTask>();
        }

        public StartupTaskBuilder Add(IStartupTask task)
        {
            QueueTask(task);
            return this;
        }

        public IStartupTaskSequencer Build()
        {
            return new StartupTaskSequencer(_tasks);
        }

        private class StartupTaskSequencer : IStartupTaskSequencer
        {
            private readonly Queue<IStartupTask> _tasks;

            public StartupTaskSequencer(Queue<IStartupTask> tasks)
            {
                _tasks = tasks;
            }

            public async Task StartAsync()
            {
                // Enumerating does not dequeue, so a second StartAsync reruns every task. An
                // exception from a task ends the run, and the remaining tasks are skipped.
                foreach (var task in _tasks)
                {
                    if (await task.CanRunAsync())
                        await task.RunAsync();
                }
            }
        }
        private void QueueTask(IStartupTask task)
        {
            _tasks.Enqueue(task);
        }
    }
}
