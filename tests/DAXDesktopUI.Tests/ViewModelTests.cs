/*
 * Tests view models that work against the shared gateway. Activating a ProfileInfo writes the
 * active profile to DAXMgr, and OutputsViewModel ties the headphone flag and a remembered
 * peripheral to the selected output. LevelItem's Value sends to the API, while its UIValue does
 * not.
 */
using System.Collections.Generic;
using System.Threading;
using DAXDesktopUI.APIManager;
using DAXDesktopUI.ViewModel;
using Xunit;

namespace DAXDesktopUI.Tests
{
    [Collection("DAX service")]
    public class ViewModelTests
    {
        [Fact]
        public void ProfileInfo_SettingIsActive_SelectsItInTheServiceAndDeactivatesTheOther()
        {
            var movie = new ProfileInfo(0, "Movie", "");
            var music = new ProfileInfo(1, "Music", "");
            movie.IsActive = true;
            var raised = new List<string>();
            movie.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            // Only music is set here; the asserts show this also clears movie and raises IsActive
            // on it.
            music.IsActive = true;

            // Music was built with first argument 1, and that is the value the manager's
            // ActiveProfile holds.
            Assert.Equal(1, FentetiaGateway.Instance.DAXMgr.ActiveProfile);
            Assert.True(music.IsActive);
            Assert.False(movie.IsActive);
            Assert.Contains("IsActive", raised);
        }

        [Fact]
        public void Outputs_SelectingHeadphones_SwitchesIsHeadphonePlugin()
        {
            var outputs = new OutputsViewModel();
            // Starting from output 0 makes the switch to 1 a real change that raises events.
            outputs.SelectedEndpoint = 0;
            var raised = new List<string>();
            outputs.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            outputs.SelectedEndpoint = 1;
            Assert.True(outputs.IsHeadphonePlugin);
            Assert.Contains("IsHeadphonePlugin", raised);

            raised.Clear();
            outputs.SelectedEndpoint = 0;
            Assert.False(outputs.IsHeadphonePlugin);
            Assert.Contains("IsHeadphonePlugin", raised);

            // A list clearing its selection writes -1, which keeps the output.
            outputs.SelectedEndpoint = -1;
            Assert.Equal(0, outputs.SelectedEndpoint);
        }

        [Fact]
        public void Outputs_PeripheralIsKeptPerOutput()
        {
            var outputs = new OutputsViewModel();
            // Each output gets a different peripheral, so switching back shows which value was
            // restored.
            outputs.SelectedEndpoint = 0;
            outputs.SelectedPeripheral = 0;
            outputs.SelectedEndpoint = 1;
            outputs.SelectedPeripheral = 1;

            outputs.SelectedEndpoint = 0;
            Assert.Equal(0, outputs.SelectedPeripheral);
            outputs.SelectedEndpoint = 1;
            Assert.Equal(1, outputs.SelectedPeripheral);
        }

        [Fact]
        public void LevelItem_ValueSendsToTheAPI_UIValueDoesNot()
        {
            // The semaphore counts sends, and waiting on it with a timeout allows the send
            // callback to run on another thread.
            var sent = new SemaphoreSlim(0);
            var item = new AdvancedCtlViewModel.LevelItem { FuncUpdateAPIGEQ = () => sent.Release() };
            var raised = new List<string>();
            item.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            item.Value = 5;
            Assert.Equal(new[] { "Value" }, raised);
            // Waits up to five seconds for the send that setting Value must trigger.
            Assert.True(sent.Wait(5000));

            raised.Clear();
            item.UIValue = 7;
            // UIValue raises no change of its own. Setting Value to the same 7 still raises Value
            // but must not send.
            item.Value = 7;
            Assert.Equal(new[] { "Value" }, raised);
            Assert.Equal(7, item.Value);
            // The 300 ms wait with no release is how the test sees that no send happened.
            Assert.False(sent.Wait(300));
        }
    }
}
