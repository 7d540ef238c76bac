/*
 * Wraps the update controller's three steps as startup tasks that always report they can run, so a
 * StartupTaskBuilder sequence runs them in the order they were added. Each task resolves
 * IUpdateController through ServiceHelper in a field initializer, so it can only be constructed
 * after ServiceHelper.Initialize. RunAsync pushes the synchronous controller call onto the thread
 * pool, so the callbacks are invoked from a pool thread.
 */
using System;
using System.Threading.Tasks;
using Stoercode.API;
using Stoercode.Logic.HelperClasses;

namespace Stoercode.Tasks
{
    public class UpdateDBPartOneTask : IStartupTask
    {
        private readonly Action<double> _action;
        private readonly Action<string> _step;

        public UpdateDBPartOneTask(Action<double> action, Action<string> step)
        {
            _action = action; 
            _step = step;
        }

        private readonly IUpdateController _updateController = ServiceHelper.GetService<IUpdateController>();

        public Task<bool> CanRunAsync()
        {
            return Task.FromResult(true);
        }

        public Task RunAsync()
        {
            return Task.Run(() => 
            { 
                // An exception thrown here faults the returned task. The sequencer's await
                // rethrows it, which stops the rest of the sequence.
                _updateController.UpdatePartOne(_action, _step);
            });
        }
    }

    public class UpdateDBPartTwoTask : IStartupTask
    {
        private readonly Action<double> _action;
        private readonly Action<string> _step;

        public UpdateDBPartTwoTask(Action<double> action, Action<string> step)
        {
            _action = action;
            _step = step;
        }

        private readonly IUpdateController _updateController = ServiceHelper.GetService<IUpdateController>();

        public Task<bool> CanRunAsync()
        {
            return Task.FromResult(true);
        }

        public Task RunAsync()
        {
            return Task.Run(() =>
            {
                // This runs only after part one's task has completed, because the sequencer awaits
                // each RunAsync in turn.
                _updateController.UpdatePartTwo(_action, _step);
            });
        }
    }


    public class UpdateDoneTask : IStartupTask
    {
        private readonly IUpdateController _updateController = ServiceHelper.GetService<IUpdateController>();
        private readonly bool _isJumpToHomeView = true;

        public UpdateDoneTask(bool isJumpToHomeView)
        {
            _isJumpToHomeView = isJumpToHomeView;
        }

        public Task<bool> CanRunAsync()
        {
            return Task.FromResult(true);
        }

        public Task RunAsync()
        {
            return Task.Run(() =>
            {
                _updateController.UpdateDone(_isJumpToHomeView);
            });
        }
    }
}
