/*
 * Runs a single VBoxManage invocation with both output streams redirected. Start settings are
 * fixed once in the constructor. Execute runs the process and blocks, while ExecuteAsync starts it
 * and returns. Both paths begin reading the streams right after Start, and then
 * handleProcessResult stores the exit code, the text and a success flag in the public properties.
 * On the async path, that work runs in the Exited handler, which then raises ProcessExited.
 * Construction requires VirtualBoxInformation.IsVBoxManageCommandOK to be true.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace lorvalia.Ralsanor.CloneVDIGUI.VBoxHelpers
{
    internal class VBoxManageProcess
    {
        public string ErrorOutput { get; protected set; }
        public string Output { get; protected set; }
        public string CommandLine { get; protected set; }
        public int ExitCode { get; protected set; }
        /// <summary>
        /// Set to true only when both streams were read without an exception; a nonzero ExitCode
        /// still leaves it true, and the exit code is stored separately in ExitCode.
        /// </summary>
        public bool ProcessSuccess { get; protected set; }

        /// <summary>
        /// Raised only on the ExecuteAsync path, from the Exited handler, after all the result
        /// properties have been set.
        /// </summary>
        public event EventHandler ProcessExited;
        protected void OnProcessExited()
        {
            if (ProcessExited != null)
            {
                ProcessExited(this, EventArgs.Empty);
            }
        }

        private ProcessStartInfo startInfo;
        private Task<string> errorReading;
        private Task<string> outputReading;

        /// <summary>
        /// args is used unchanged as the argument string, and the executable comes from
        /// VirtualBoxInformation.VBoxInstallInfo.VBoxManageCommand.
        /// </summary>
        public VBoxManageProcess(string args)
        {
            if (!VirtualBoxInformation.IsVBoxManageCommandOK)
            {
                throw new InvalidOperationException("Cannot create a VBoxManage process when VirtualBoxInformation.IsVBoxManageCommandOK returns false.");
            }
            this.startInfo = new ProcessStartInfo(VirtualBoxInformation.VBoxInstallInfo.VBoxManageCommand, args);
            startInfo.CreateNoWindow = true;
            startInfo.RedirectStandardError = true;
            startInfo.RedirectStandardOutput = true;
            // Stream redirection requires UseShellExecute to be false, and CreateNoWindow together
            // with Hidden keep a console window from appearing.
            startInfo.UseShellExecute = false;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // The executable path is quoted so that a path containing spaces reads as one token in
            // the displayed command line.
            CommandLine = "\"" + startInfo.FileName + "\" " + startInfo.Arguments;
            ErrorOutput = null;
            Output = null;
            ExitCode = 0;
            ProcessSuccess = false;
        }

        /// <summary>
        /// Returns false if the process did not start, if starting threw, or if either stream
        /// failed to read, and the reason is left in ErrorOutput.
        /// </summary>
        public bool Execute()
        {
            bool result = false;
            try
            {
                ErrorOutput = string.Empty;
                Output = string.Empty;

                using (Process process = new Process())
                {
                    process.StartInfo = startInfo;
                    result = process.Start();
                    if (result)
                    {
                        startReading(process);
                        process.WaitForExit();
                        // Passing false keeps ProcessExited from being raised on this blocking
                        // path.
                        handleProcessResult(process, false);
                        result = ProcessSuccess;
                    }
                    else
                    {
                        ErrorOutput = "Error: no new process was started, already running?";
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorOutput = "Error starting process: " + ex.Message;
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Returns as soon as the process has started, so true means only that it started; the
        /// results arrive later through ProcessExited.
        /// </summary>
        public bool ExecuteAsync()
        {
            bool result = false;
            Process process = new Process();

            ErrorOutput = string.Empty;
            Output = string.Empty;

            try
            {

                process.StartInfo = startInfo;
                // Without EnableRaisingEvents, the Exited event is never raised and process_Exited
                // would not run.
                process.EnableRaisingEvents = true;
                process.Exited += new EventHandler(process_Exited);
                // Holding the lock across Start and startReading makes a quickly exiting process's
                // Exited handler wait until both read tasks are assigned, so handleProcessResult
                // does not find them unset.
                lock (this)
                {
                    result = process.Start();
                    if (!result)
                    {
                        ErrorOutput = "Error: no new process was started, already running?";
                        process.Exited -= new EventHandler(process_Exited);
                    }
                    else
                    {
                        startReading(process);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorOutput = "Error starting process: " + ex.Message;
                result = false;
                // No Exited event will follow a failed start, so the handler is detached and the
                // process object is disposed here.
                process.Exited -= new EventHandler(process_Exited);
                process.Dispose();
                process = null;
            }

            return result;
        }

        // Reads both streams while the process runs, so that it never blocks on a full pipe.
        private void startReading(Process process)
        {
            this.errorReading = process.StandardError.ReadToEndAsync();
            this.outputReading = process.StandardOutput.ReadToEndAsync();
        }

        private void process_Exited(object sender, EventArgs e)
        {
            lock (this)
            {
                handleProcessResult(sender as Process, true);
            }
        }
        
        /// <summary>
        /// Blocks on the read tasks, which finish once the process closes its streams; stderr is
        /// collected first, and a stdout failure is appended to whatever ErrorOutput already holds.
        /// </summary>
        private void handleProcessResult(Process process, bool shouldRaiseProcessExitedEvent)
        {
            bool success;
            if (process != null)
            {
                this.ExitCode = process.ExitCode;
                success = true;

                try
                {
                    this.ErrorOutput = this.errorReading.GetAwaiter().GetResult();
                }
                catch(Exception ex)
                {
                    ErrorOutput = "Error reading StdErr: " + ex.Message;
                    success = false;
                }
                try
                {
                    this.Output = this.outputReading.GetAwaiter().GetResult();
                }
                catch (Exception ex)
                {
                    ErrorOutput += Environment.NewLine + "Error reading StdOut: " + ex.Message;
                    success = false;
                }
            }
            else
            {
                // This branch runs when the Exited sender is not a Process; the message is
                // appended to the existing ErrorOutput and no exit code is recorded.
                this.ErrorOutput += Environment.NewLine + "Error: process object not set for process_Exited handler. No result data!";
                success = false;
            }

            ProcessSuccess = success;
            if (shouldRaiseProcessExitedEvent)
            {
                OnProcessExited();
            }
        }

    }
}
