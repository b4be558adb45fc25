using System;
using System.Threading;

namespace Zensatro.DS5000Control
{
    /// <summary>
    /// It's a base class of thread processing which inherits a class for a data acquisition thread processing ( <see cref="Zensatro.DS5000Control.DataAcquirer" /> ) , a class for a record transmitting thread processing ( <see cref="Zensatro.DS5000Control.RecordTransmitter" /> ) and a class for a analyzing transmitting thread processipg ( <see cref="Zensatro.DS5000Control.Transmitter" /> ).
    /// </summary>
    internal abstract class ThreadProcessingBase : IDisposable
    {
        #region Constants
        /// <summary>
        /// It's a constant value for cyclic loop period.
        /// </summary>
        private const int ACQUIRER_LOOPCYCLE = 4;

        /// <summary>
        /// It'a a constant value for 'error'.
        /// </summary>
        protected const int ERROR = -1;
        #endregion     // Constants

        #region Members
        /// <summary>
        /// It's a lock object for state accessor.
        /// </summary>
        private readonly object _stateLock = new object();

        /// <summary>
        /// It's a member variable for a state of thread processing. ( Accesor : <see cref="State" /> )
        /// </summary>
        private ThreadProcessingState _state;

        /// <summary>
        /// Manual reset event .
        /// </summary>
        private ManualResetEvent _resetEvent = new ManualResetEvent(true);

        /// <summary>
        /// It'a a thread handle.
        /// </summary>
        private Thread _thread;

        /// <summary>
        /// It's a signaling whether the thread main loop suspends or not.
        /// </summary>
        private bool _suspendRequested;

        /// <summary>
        /// It's a signaling whether the thread disposed or not.
        /// </summary>
        private bool _disposeRequested;

        /// <summary>
        /// It's a member variable of instant disposed flag.
        /// </summary>
        private bool _disposed;
        #endregion     // Members

        #region Accessors
        /// <summary>
        /// It's a state accessor of thread processing. ( See also <see cref="Zensatro.DS5000Control.ThreadProcessingState" />. )
        /// </summary>
        public ThreadProcessingState State
        {
            get
            {
                // State is written by the worker and read by callers polling for Suspended, so
                // each access takes the lock.
                lock (_stateLock)
                    return _state;
            }
            private set
            {
                lock (_stateLock)
                {
                    _state = value;
                }
            }
        }

        /// <summary>
        /// It's a thread processing type accessor.
        /// </summary>
        protected ProcessingType ProcessingType { get; private set; }
        #endregion	// Accessors

        #region Constructor / Destructor / Dispose
        /// <summary>
        /// It's a constructor of this class -- initialization in particular. 
        /// </summary>
        /// <param name="type">Thread processing type of data acquisition / record transmission / analysis transmission. ( See also <see cref="Zensatro.DS5000Control.ProcessingType" />. )</param>
        public ThreadProcessingBase(ProcessingType type)
        {
            ProcessingType = type;
            State = ThreadProcessingState.None;
            // Starting with a suspend request makes the new thread wait on the reset event before
            // it calls any cyclic method. This matters because the thread starts inside the base
            // constructor, before derived constructor bodies have run.
            _suspendRequested = true;
            _disposeRequested = false;

            // Create the thread proceccing.
            Create();
        }

        /// <summary>
        /// It's a destructor of this class which is definition for 'C# language'. The destructor calls 'Dispose( )'.
        /// </summary>
        ~ThreadProcessingBase()
        {
            // Calls the disposal.
            Dispose(false);
        }

        /// <summary>
        /// It's resource disposal called from 'the destructor' and 'Dispose( ) without arguments'.
        /// </summary>
        /// <remarks>IDispose's 'Dispose( )' is implemented by C# language attribute 'using'.</remarks>
        protected virtual void Dispose(bool disposing)
        {
            // If disposed was not be done previously, dispose it.
            if (!_disposed)
            {
                // Delete the processing.
                Delete();

                // It was disposed.
                _disposed = true;
            }
        }

        /// <summary>
        /// It creates a thread.
        /// </summary>
        private void Create()
        {
            // If the thread processing had been already started, it does nothing.
            if (_thread != null)
                return;

            // Create a thread with given priority.
            _resetEvent.Reset();
            // GetThreadAction throws ArgumentException for a type it has no loop for, before any
            // thread is created.
            _thread = new Thread(new ThreadStart(GetThreadAction()));
            _thread.Priority = GetThreadPriority();
            _thread.Start();

            // While the thread processing is in progress and isn't suspended -- or after 1.0 s has passed -- it waits.
            int start = Environment.TickCount;
            // This waits for the new thread to reach Suspended, at most about 1 s in 50 ms steps.
            // The constructor returns even if that state has not been reached.
            while (State != ThreadProcessingState.Suspended)
            {
                if (Environment.TickCount - start > 1000)
                    break;

                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// It deletes the thread processing with no dispose of related handles.
        /// </summary>
        private void Delete()
        {
            // If the thread processing had been already stopped, it does nothing.
            if (_thread == null)
                return;

            // Do thread disposal.
            _disposeRequested = true;
            // Setting the suspend flag also stops a catch-up run in the acquisition loop between
            // calls.
            _suspendRequested = true;
            // Setting the event wakes a thread waiting in its suspended state, so its loop can
            // read the dispose request and exit.
            _resetEvent.Set();

            // It waits for ending of the thread processing.
            _thread.Join(10000);
            // The handle is cleared even if Join times out after 10 s, so a second Delete returns
            // at once.
            _thread = null;
        }

        /// <summary>
        /// It's disposal sequence called by the user of this class.
        /// </summary>
        /// <remarks>IDispose's 'Dispose( )' is implemented by C# language attribute 'using'.</remarks>
        public void Dispose()
        {
            // Calls the disposal.
            Dispose(true);

            // Requests to pass the garbage collector.
            GC.SuppressFinalize(this);
        }
        #endregion	// Constructor / Destructor / Dispose

        #region Methods
        /// <summary>
        /// It returns the 'suspend request' state ( <see cref="Zensatro.DS5000Control.ThreadProcessingBase._suspendRequested" /> ).
        /// </summary>
        /// <returns>Value of suspend request. ' true ' when suspend requested. ' false ' when it doesn't order suspending the thread.</returns>
        public bool GetSuspendRequested()
        {
            return _suspendRequested;
        }
        #endregion	// Methods

        #region Methods for Internal
        /// <summary>
        /// It resumes the thread processing. ( <see cref="Zensatro.DS5000Control.ThreadProcessingBase._suspendRequested" /> becomes ' false ' interlocking with the manual reset event <see cref="Zensatro.DS5000Control.ThreadProcessingBase._resetEvent" /> set event. )
        /// </summary>
        protected void Resume()
        {
            // The flag is cleared before the event is set, so the woken thread finds no suspend
            // request and runs. The event is set only when a suspend was pending, so resuming a
            // running thread changes nothing.
            Suspend(false);
        }

        /// <summary>
        /// It suspends the thread processing. The thread isn't suspended right now and is suspended after loop cycle. At the present moment, <see cref="Zensatro.DS5000Control.ThreadProcessingBase._suspendRequested" /> becomes ' true '.
        /// </summary>
        protected void Suspend()
        {
            Suspend(true);
        }

        /// <summary>
        /// It requests suspending the thread ( in the thread loop cycle ).
        /// </summary>
        protected void RequestSuspendInThreadLoop()
        {
            // Only the flag and the event are changed, with no waiting, so the worker can request
            // its own suspension. The next loop pass sees the flag and blocks on the reset event.
            _suspendRequested = true;
            _resetEvent.Reset();
        }
        #endregion // Methods for Internal

        #region Methods for Thread
        /// <summary>
        /// It 's a main loop of processing in the thread of ' record transmission ' and ' analysis transmission '. 
        /// </summary>
        private void ThreadMainLoopForAnalysisTransmitter()
        {
            // It gives processing cyclically while disposal request is false.
            while (!_disposeRequested)
            {
                // When 'suspend' ordered, it waits for resuming again.
                if (_suspendRequested)
                {
                    // It's changed to 'suspend state'.
                    State = ThreadProcessingState.Suspended;

                    // It waits.
                    _resetEvent.WaitOne();      // Reset on Suspended, Set on acquirer processing period.

                    // It returned to 'running state'.
                    State = ThreadProcessingState.Running;
                }
                else
                {
                    // Calls a cyclic processing.
                    bool isBusy;
                    bool hasDone;
                    // A negative result or a finished job makes the thread suspend itself, and it
                    // stays waiting until Resume is called.
                    int result = ThreadCyclicProcessForTransmitter(out isBusy, out hasDone);
                    if (hasDone || result < 0)
                        RequestSuspendInThreadLoop();
                }
            }
        }

        /// <summary>
        /// It's a main cyclic process in the thread of record or analysis transmission.
        /// </summary>
        /// <returns>Result. 1 executed, 0 not executed and -1 error.</returns>
        protected virtual int ThreadCyclicProcessForTransmitter(out bool isBusy, out bool hasDone)
        {
            // This is reached only when the loop for this type runs in a subclass that does not
            // override the method, and the exception is then thrown on the worker thread.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// It's a main loop of processing in the thread for ' data acquisition '.
        /// </summary>
        private void ThreadMainLoopForDataAcquirer()
        {
            // It gives cyclic processing while disposal request is false.
            int startTime = Environment.TickCount;
            int lastTime = startTime;
            while (!_disposeRequested)
            {
                // When 'suspend' ordered, it waits for resuming again.
                if (_suspendRequested)
                {
                    // It's changed to 'suspend state'.
                    State = ThreadProcessingState.Suspended;

                    // It waits.
                    _resetEvent.WaitOne();      // Reset on Suspended, Set on state of resume.

                    // It returned to 'running state'.
                    State = ThreadProcessingState.Running;
                    // Timing restarts after a resume, so the time spent suspended is not treated
                    // as lag to catch up.
                    lastTime = Environment.TickCount;
                }
                else
                {
                    // Calls a cyclic processing.
                    bool isAcquired = false;
                    ThreadCyclicProcessForDataAcquirer(ref isAcquired);
                    // Elapsed time runs from the previous cycle's start to just after this cycle.
                    // Under 4 ms it sleeps one period, from 4 to 7 ms it goes straight on, and at
                    // 8 ms or more it runs elapsed/4 extra cycles. For example, 22 ms gives 5
                    // extra cycles, and none are run once 10000 ms have passed. TickCount
                    // differences stay correct across its wraparound because int subtraction is
                    // unchecked by default.
                    startTime = Environment.TickCount;

                    // It does 'the loop processing late'.
                    if (startTime - lastTime < ACQUIRER_LOOPCYCLE)
                        Thread.Sleep(ACQUIRER_LOOPCYCLE);
                    else if (startTime - lastTime >= 2 * ACQUIRER_LOOPCYCLE)
                    {
                        // Repeat until processing is catched up.
                        for (int loop = 0; (!_suspendRequested
                                          && (startTime - lastTime) / ACQUIRER_LOOPCYCLE > loop
                                          && (startTime - lastTime) < 10000); loop++)
                        {
                            // Any catch-up call that leaves isAcquired false ends the catch-up,
                            // and a suspend request also stops it between calls.
                            ThreadCyclicProcessForDataAcquirer(ref isAcquired);

                            // When buffer overflows, it break the catchup processing.
                            if (isAcquired == false)
                                break;
                        }
                    }
                    // This is taken before the catch-up cycles, so time spent catching up counts
                    // toward the next interval.
                    lastTime = startTime;
                }
            }

            // It has disposed.
            State = ThreadProcessingState.Disposed;
        }

        /// <summary>
        /// It's main cyclic process in the thread of data acqusition.
        /// </summary>
        protected virtual void ThreadCyclicProcessForDataAcquirer(ref bool isFull)
        {
            // Each loop calls only its own cyclic method, so a subclass must override the one
            // matching its ProcessingType.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// It suspends or resumes the acquisition thread processing.
        ///   <para>While 'suspending', prohibit data acqusition and receive no command items until 'resuming'.</para>
        /// </summary>
        /// <param name="argSuspend">Value to order 'suspend' ( ' false ' orders 'resume' ).</param>
        private void Suspend(bool argSuspend)
        {
            // Keeps the last request criteria of the state.
            bool lastState = (!argSuspend) && _suspendRequested;

            // Requests 'suspend / resume' to the thread of processing.
            _suspendRequested = argSuspend;

            // While the thread processing is in progress, it waits.
            if (argSuspend && _thread != null)
            {
                // Blocks interlocking process between threads.
                _resetEvent.Reset();

                // The caller blocks until the worker reports Suspended, polling every millisecond
                // and giving up after 600000 ms. It returns at once if the state is already
                // Suspended. Called on the worker thread itself, this would wait out the whole
                // timeout, because the worker cannot reach Suspended while it waits here.
                int start = Environment.TickCount;
                while (State != ThreadProcessingState.Suspended)
                {
                    if (Environment.TickCount - start > 600000)
                        break;
                    Thread.Sleep(1);
                }
            }

            // When 'resume', operates the event from manual reset event to let the thread processing resume.
            if (lastState && _thread != null)
                _resetEvent.Set();
        }

        /// <summary>
        /// It gives 'void ⁄ no arguments ⁄ void' action ( 'delegate' that represents an action ) of main cyclic processing in the thread by thread processing type specified the constructor. ' action' 's' means 'delegate'.
        /// </summary>
        private Action GetThreadAction()
        {
            Action action;
            switch (ProcessingType)
            {
                case ProcessingType.DataAcquirer:
                    action = new Action(ThreadMainLoopForDataAcquirer);
                    break;
                case ProcessingType.RecordTransmitter:
                case ProcessingType.AnalysisTransmitter:
                    action = new Action(ThreadMainLoopForAnalysisTransmitter);
                    break;
                case ProcessingType.None:
                default:
                    throw new ArgumentException();
            }

            return action;
        }

        /// <summary>
        /// It gets thread priority depending on thread processing type specified at the constructor.
        ///   <para>It return 'Highest' when thread processing type is 'data acqusition', 'AboveNormal' when 'record transmission' or analyzed transmission', and throws ArgumentException when otherwise.</para>
        /// </summary>
        /// <returns>ThreadPriority.</returns>
        /// <remarks>
        /// <para>The thread priority is right for 'Highest' except also for transmission on 3 or more threads of communication.</para>
        /// <para>Having specified the thread priority as the 3 or more communication thread, the communication of the thread where there is a specification isn't carried out suitably.</para>
        /// </remarks>
        private ThreadPriority GetThreadPriority()
        {
            // Every listed type overwrites this value, and None or any other value throws instead.
            ThreadPriority priority = ThreadPriority.Normal;
            switch (ProcessingType)
            {
                case ProcessingType.DataAcquirer:
                    priority = ThreadPriority.Highest;
                    break;
                case ProcessingType.RecordTransmitter:
                case ProcessingType.AnalysisTransmitter:
                    priority = ThreadPriority.AboveNormal;
                    break;
                case ProcessingType.None:
                default:
                    throw new ArgumentException();
            }

            return priority;
        }

        #endregion	// Methods for Threads
    }
}
