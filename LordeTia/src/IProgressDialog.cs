/*
 * Contract for a disposable progress dialog: title, percentage and determinism settings, an
 * optional cancel action whose label defaults to "Cancel", and show or hide.
 */
using System;

namespace LordeTia
{
    public interface IProgressDialog : IDisposable
    {
        string Title { get; set; }
        int PercentComplete { get; set; }
        bool IsDeterministic { get; set; }
        bool IsShowing { get; }

        void SetCancel(Action onCancel, string cancelText = "Cancel");
        void Show();
        void Hide();
        void Init(string title, bool IsDeterministic = false);  
    }
}
