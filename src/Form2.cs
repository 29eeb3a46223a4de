/*
 * Settings dialog: the constructor loads an AppSettings instance and copies it into the controls,
 * and only btnClose_Click copies the control state back and saves it.
 */
using System;
using System.Windows.Forms;

namespace GconApp
{
    public partial class Form2 : Form
    {
        /// <summary>
        /// Loaded once in the constructor and changed in place by SyncSettingsFromUi before saving.
        /// </summary>
        private AppSettings _settings;

        public Form2()
        {
            // Must run before loading so the controls exist; SyncUiFromSettings then overrides the
            // designer's default rbSource selection.
            InitializeComponent();
            _settings = AppSettings.Load();
            SyncUiFromSettings();
        }

        private void SyncUiFromSettings()
        {
            // SaveLocationType 0, 1 and 2 select rbSource, rbApp and rbFolder; any other value
            // leaves all three unchecked.
            rbSource.Checked = (_settings.SaveLocationType == 0);
            rbApp.Checked = (_settings.SaveLocationType == 1);
            rbFolder.Checked = (_settings.SaveLocationType == 2);
            txtFolder.Text = _settings.CustomSaveFolder;
            txtFolder.Enabled = rbFolder.Checked;
            btnSelectFolder.Enabled = rbFolder.Checked;

            chkSilent.Checked = _settings.SilentMode;
            chkTopMost.Checked = _settings.TopMost;
            chkClipWatchSetting.Checked = _settings.ClipboardWatch;
            chkDeleteSource.Checked = _settings.DeleteSource;
            chkOverwrite.Checked = _settings.Overwrite;
            chkAddSuffixS.Checked = _settings.AddSuffixS;
            chkKeepDate.Checked = _settings.KeepOldDate;
            chkTransPerImg.Checked = _settings.TransPerImg;
        }

        private void SyncSettingsFromUi()
        {
            // If no button is checked, SaveLocationType keeps its loaded value.
            if (rbSource.Checked) _settings.SaveLocationType = 0;
            else if (rbApp.Checked) _settings.SaveLocationType = 1;
            else if (rbFolder.Checked) _settings.SaveLocationType = 2;
            // Copied whatever the selected location, so the folder path persists while another
            // option is chosen.
            _settings.CustomSaveFolder = txtFolder.Text;

            _settings.SilentMode = chkSilent.Checked;
            _settings.TopMost = chkTopMost.Checked;
            _settings.ClipboardWatch = chkClipWatchSetting.Checked;
            _settings.DeleteSource = chkDeleteSource.Checked;
            _settings.Overwrite = chkOverwrite.Checked;
            _settings.AddSuffixS = chkAddSuffixS.Checked;
            _settings.KeepOldDate = chkKeepDate.Checked;
            _settings.TransPerImg = chkTransPerImg.Checked;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Copies the controls into _settings first so Save writes the current choices.
            SyncSettingsFromUi();
            _settings.Save();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void rbFolder_CheckedChanged(object sender, EventArgs e)
        {
            txtFolder.Enabled = rbFolder.Checked;
            btnSelectFolder.Enabled = rbFolder.Checked;
        }

        private void btnSelectFolder_Click(object sender, EventArgs e)
        {
            using (var f = new FolderBrowserDialog())
            {
                // A cancelled dialog leaves the previous folder text in place.
                if (f.ShowDialog() == DialogResult.OK)
                {
                    txtFolder.Text = f.SelectedPath;
                }
            }
        }
    }
}
