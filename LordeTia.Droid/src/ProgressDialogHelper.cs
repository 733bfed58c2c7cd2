/*
 * Android implementation of IProgressDialog; the assembly attribute registers it with the Forms
 * DependencyService. It wraps one ProgressDialog at a time. Init must run before the other
 * members, because they use the dialog that Init creates. Only IsShowing and Dispose allow that
 * dialog to be missing.
 */
using System;
using Android.App;
using Android.Content;
using Xamarin.Forms;
[assembly: Dependency(typeof(LordeTia.Droid.ProgressDialogHelper))]
namespace LordeTia.Droid
{
    /// <summary>
    /// Shows Android's ProgressDialog on the current Forms activity. Each Init makes a new dialog,
    /// so one instance can serve call after call.
    /// </summary>
    public class ProgressDialogHelper : IProgressDialog
    {
        ProgressDialog progressDialog;
        string title;

        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                // The text goes straight to the dialog as its message, and the field keeps a copy
                // for the getter.
                progressDialog.SetMessage(value);
            }
        }

        public int PercentComplete
        {
            get { return progressDialog.Progress; }
            set { progressDialog.Progress = value; }
        }

        public bool IsDeterministic
        {
            get { return !progressDialog.Indeterminate; }
            set
            {
                progressDialog.Indeterminate = !value;
                // True gives a horizontal bar that shows PercentComplete; false gives a spinner
                // with no progress value.
                progressDialog.SetProgressStyle(value ? ProgressDialogStyle.Horizontal : ProgressDialogStyle.Spinner);
            }
        }

        public bool IsShowing
        {
            get { return progressDialog != null && progressDialog.IsShowing; }
        }

        public void SetCancel(Action onCancel, string cancelText = "Cancel")
        {
            // This undoes Init's SetCancelable(false). The negative button runs onCancel when it
            // is tapped.
            progressDialog.SetCancelable(true);
            progressDialog.SetButton((int)DialogButtonType.Negative, cancelText, (sender, e) => onCancel());
        }

        public void Show()
        {
            progressDialog.Show();
        }

        public void Hide()
        {
            progressDialog.Dismiss();
        }

        public void Init(string title, bool IsDeterministic)
        {
            // The user cannot close it; only Hide (or a cancel button from SetCancel) does.
            progressDialog = new ProgressDialog(Forms.Context);
            progressDialog.SetCancelable(false);
            // The Title and IsDeterministic setters write to the dialog made just above, so they
            // must come after it.
            Title = title;
            this.IsDeterministic = IsDeterministic;
        }

        public void Dispose()
        {
            // Before any Init there is no dialog, and then nothing is dismissed.
            if (progressDialog != null)
                progressDialog.Dismiss();
        }
    }
}
