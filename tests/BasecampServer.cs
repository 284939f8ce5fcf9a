/*
 * Starts stubs/basecamp.py with python3 on a free loopback port and waits until Utils.IsValidUrl
 * accepts its URL. It gives tests a form already connected to it, and a way to wait for a line the
 * stub prints to standard output. Test classes share one instance through IClassFixture, and
 * Dispose kills the process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

// The forms of all tests share Mono's one Windows Forms driver, which is not safe across threads.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BasecampFileUploader.Tests
{
    /// <summary>
    /// Runs stubs/basecamp.py on a free loopback port and collects what it prints.
    /// </summary>
    public sealed class BasecampServer : IDisposable
    {
        private readonly Process _process;
        public readonly string Url;
        public readonly List<string> Output = new List<string>();

        public BasecampServer()
        {
            // Port 0 makes the system pick a free port; the listener is stopped so the stub can
            // bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = "http://127.0.0.1:" + port;

            // The script is looked for in the test output directory.
            var start = new ProcessStartInfo("python3", "basecamp.py " + port) { WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory };
            start.UseShellExecute = false;
            start.RedirectStandardOutput = start.RedirectStandardError = true;
            _process = new Process { StartInfo = start };
            // Only standard output is collected; standard error is read but its lines are
            // discarded.
            _process.OutputDataReceived += (sender, e) => Output.Add(e.Data);
            _process.Start();
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
            // Waits at most 100 × 100 ms, about 10 s, and goes on without an error if the stub
            // never answers.
            for (int i = 0; i < 100 && !Utils.IsValidUrl(Url); i++)
            {
                Thread.Sleep(100);
            }
        }

        public MainForm Connect()
        {
            var form = new MainForm();
            // The form is shown first because PerformClick does nothing on a control that cannot
            // be selected, and controls on a hidden form cannot be.
            form.Show();
            form.urlTextBox.Text = Url;
            form.userTextBox.Text = "admin";
            // The password is the text open "sesame\ with a double quote and a backslash.
            form.passwordTextBox.Text = "open \"sesame\\";
            form.connectButton.PerformClick();
            return form;
        }

        public bool Printed(string line)
        {
            // Polls up to 50 × 100 ms, about 5 s, for an exact match with a printed line.
            for (int i = 0; i < 50 && !Output.Contains(line); i++)
            {
                Thread.Sleep(100);
            }
            return Output.Contains(line);
        }

        public void Dispose()
        {
            _process.Kill();
        }
    }
}
