/*
 * Keeps a stack of page names that mirrors navigation. It raises onPageAppeared with the top name
 * when a page is added, when a page is removed, or when the app resumes after a pause. Flags set
 * by onPagePushed, onPausedCalled and popToRoot stop the next disappearance from popping the
 * stack.
 */
using System;
using System.Collections.Generic;
namespace LordeTia
{
	public class XamarinFormsStackPageTracker
	{
		public static EventHandler<string> onPageAppeared;

		private Stack<string> _pageStack = new Stack<string>();
		private bool _wasPaused = false; 
		private bool _wasPausedAndResumed = false;
		private bool _wasPoppedToRoot = false;
		private bool _wasPushed  = false;

		public void onAppearingCalled(string page) {
			// A name already on the stack is not pushed again and raises no event.
			if (!this._pageStack.Contains (page)) {
				this._pageStack.Push (page);
				SendPageAppearingEvent ();
			}
			this._wasPoppedToRoot =  false;
		}

		public void onDisAppearingCalled(){
			// For example, after onPagePushed, the covered page's disappearance leaves the stack
			// unchanged and only clears the flag.
			if(!this._wasPaused && !this._wasPushed && !this._wasPoppedToRoot && this._pageStack.Count > 0){
				this._pageStack.Pop();
				this.SendPageAppearingEvent();
			}
			this._wasPushed = false;
			this._wasPausedAndResumed =  false;
		}

		public void onPagePushed(){
			this._wasPushed =  true;
		}
		public void onPausedCalled(){
			this._wasPaused = true;
		}
		public void onResumeCalled(){
			if(this._wasPaused){
				this._wasPausedAndResumed = true;
				this._wasPaused =  false;
				this.SendPageAppearingEvent();
			}
		}
		public void popToRoot(){
			while (this._pageStack.Count > 0) {
			this. _pageStack.Pop ();
			}
			this._wasPoppedToRoot =  true;
		}

		private void SendPageAppearingEvent(){
			if(this._pageStack != null && this._pageStack.Count > 0 && onPageAppeared != null){
				XamarinFormsStackPageTracker.onPageAppeared.Invoke(this, this._pageStack.Peek());
			}
		}
	}
}
