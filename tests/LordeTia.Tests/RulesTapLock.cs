/*
 * Checks both tap locks through a bare ITapLock implementer: the non-await lock refuses every
 * object for about three seconds, and the await lock holds until ReleaseTapLock.
 */
using Xunit;

namespace LordeTia.Tests
{
	/// <summary>
	/// xunit runs the tests of one collection serially, so the shared window is not disturbed by
	/// parallel tests.
	/// </summary>
	[Collection("Rules")]
	public class RulesTapLock
	{
		class Tappable : ITapLock
		{
			public TapLockVars TapLockVars { get; set; }
		}

		[Fact]
		public void NonAwaitLockRefusesTapsForThreeSeconds()
		{
			var page = new Tappable();
			// The window is shared by every object; wait out one left open by an earlier tap.
			Rig.WaitFor(() => page.AcquireNonAwaitTapLock());
			Assert.False(new Tappable().AcquireNonAwaitTapLock());
			Thread.Sleep(2500);
			Assert.False(page.AcquireNonAwaitTapLock());
			// 2.5 s plus 0.7 s puts the third try at about 3.2 s after acquiring, past the
			// three-second window.
			Thread.Sleep(700);
			Assert.True(page.AcquireNonAwaitTapLock());
		}

		[Fact]
		public void AwaitLockHoldsUntilReleased()
		{
			var page = new Tappable();
			Assert.True(page.AcquireAwaitTapLock());
			Assert.True(page.TapLockVars.Locked);
			Assert.False(page.AcquireAwaitTapLock());
			page.ReleaseTapLock();
			Assert.True(page.AcquireAwaitTapLock());
		}
	}
}
