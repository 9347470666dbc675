// Stands in for the SCE application: its main window with one button per plug-in action, and its
// other plug-in, the ProcessFlow client, as far as the header plug-in talks to it through the
// mediator.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using dorbeLio;
using OBKServer;

namespace SceHost
{
    /// <summary>
    /// Shows the plug-in's actions as buttons kept in step with their sinks, lists every message
    /// the header sends to the ProcessFlow client side, and has a status line.
    /// </summary>
    public class HostForm : Form
    {
        private readonly FlowLayoutPanel pnlActions;
        private readonly ListBox lbMessages;
        private readonly ToolStripStatusLabel lblStatus;
        private readonly ColleagueProcessFlowClient processFlowClient;

        /// <summary>
        /// Builds the window for the initialized plug-in and registers the ProcessFlow client side
        /// with the mediator.
        /// </summary>
        public HostForm(OBKServer.OBKPlugin pPlugin)
        {
            this.Text = "SCE (stand-in)";
            this.Width = 640;
            this.Height = 400;

            this.lbMessages = new ListBox();
            this.lbMessages.Dock = DockStyle.Fill;
            this.lbMessages.IntegralHeight = false;
            this.lbMessages.SelectionMode = SelectionMode.None;
            this.Controls.Add(this.lbMessages);

            this.pnlActions = new FlowLayoutPanel();
            this.pnlActions.Dock = DockStyle.Top;
            this.pnlActions.AutoSize = true;
            this.Controls.Add(this.pnlActions);

            StatusStrip status = new StatusStrip();
            this.lblStatus = new ToolStripStatusLabel();
            status.Items.Add(this.lblStatus);
            this.Controls.Add(status);

            foreach (IAction action in (IEnumerable)pPlugin.Actions)
            {
                this.AddActionButton(action);
            }

            // Stands in for SCE's ProcessFlow client plug-in; the header colleague registered
            // itself in Initialize, so from here on messages are delivered both ways.
            this.processFlowClient = new ColleagueProcessFlowClient(Mediator.Instance);
            Mediator.Instance.ColleagueProcessFlowClient = this.processFlowClient;
            this.processFlowClient.SendEvent += (s, m) => this.Log(m.ToString());
            this.processFlowClient.SendCustomEvent += (s, m) => this.Log("Custom: " + m);
            this.processFlowClient.SendTypeEvent += (s, t, p) => this.Log(t + ": "
                + string.Join(", ", (p ?? new Dictionary<string, object>()).Select(kv => kv.Key + "=" + kv.Value)));
        }

        /// <summary>
        /// Sends the header the file-size limit from the server's client configuration, as the
        /// ProcessFlow client plug-in does; an unreachable server is only logged.
        /// </summary>
        public void SendClientConfiguration()
        {
            try
            {
                long limit = RalveVio.ProcessFlow.UI.Libs.Helper.ProcessFlowServer.GetClientConfiguration().ClientFileSizeLimit;
                this.processFlowClient.SendCustom(limit.ToString());
                this.lblStatus.Text = "File-size limit sent: " + limit;
            }
            catch (Exception exc)
            {
                this.Log("ProcessFlow server unreachable: " + exc.Message);
                this.lblStatus.Text = "No file-size limit sent";
            }
        }

        private void AddActionButton(IAction pAction)
        {
            Button button = new Button();
            button.Text = pAction.Key;
            button.AutoSize = true;
            button.Enabled = pAction.IsEnabled;
            button.Visible = pAction.IsVisible;
            button.Click += (s, e) => pAction.Activated();
            ActionSink.Advise(pAction).Changed += (key, prop, value) =>
            {
                if (prop == ActionProp.ActionPropKeyEnabled)
                {
                    button.Enabled = (bool)value;
                }
                else if (prop == ActionProp.ActionPropKeyVisible)
                {
                    button.Visible = (bool)value;
                }
            };
            this.pnlActions.Controls.Add(button);
        }

        private void Log(string pLine)
        {
            this.lbMessages.Items.Add(pLine);
            this.lbMessages.TopIndex = this.lbMessages.Items.Count - 1;
        }
    }
}
