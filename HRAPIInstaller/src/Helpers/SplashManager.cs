/*
 * Runs a caller's delegate while a DevExpress overlay covers the given control, and closes the
 * overlay in a finally block even when the delegate throws. The three SetWaiter variants differ
 * only in the delegate's shape: no result, a bool result, or an awaited Task. ShowWaitForm instead
 * shows a WaitForm1 splash owned by OwnerForm, so it needs the two-argument constructor.
 */
using HR.API.Installer.Forms;

using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

using DevExpress.XtraSplashScreen;

namespace HR.API.Installer.Helpers;



public class SplashManager
{

	public delegate void MyMethod();
	public delegate bool MyMethodReturn();
	public delegate Task MyTask();
	private Control Control { get; set; }

	private Form OwnerForm { get; set; }


	public SplashManager(Control inControl)
	{
		this.Control = inControl;

	}
	public SplashManager(Form inParentForm, Control inControl)
	{
		this.Control = inControl;
		this.OwnerForm = inParentForm;

	}
	private IOverlaySplashScreenHandle ShowProgressPanel()
	{

		return SplashScreenManager.ShowOverlayForm(this.Control);

	}
	private void CloseProgressPanel(IOverlaySplashScreenHandle handle)
	{
		if (handle != null) SplashScreenManager.CloseOverlayForm(handle);

	}

	public void SetWaiterForm(MyMethod method)
	{
		IOverlaySplashScreenHandle? handle = null;

		try
		{
			handle = ShowProgressPanel();
			method();

		}
		finally
		{
			if (handle != null) CloseProgressPanel(handle);
		}
	}
	public bool SetWaiterFormAndReturn(MyMethodReturn method)
	{
		IOverlaySplashScreenHandle? handle = null;
		try
		{
			handle = ShowProgressPanel();
			return method();

		}
		finally
		{
			if (handle != null) CloseProgressPanel(handle);



		}


	}
	public async Task SetWaiterFormAndTask(MyTask method)
	{
		IOverlaySplashScreenHandle? handle = null;
		try
		{
			handle = ShowProgressPanel();
			Task? task = method();
			// A null Task from the delegate is not awaited, so the overlay closes at once.
			if (task != null) await task;

		}
		finally
		{
			if (handle != null) CloseProgressPanel(handle);
		}
	}
	public void ShowWaitForm(MyMethod method)
	{
		// Maps the owner form's location through the control's parent into the control's client
		// coordinates to place the splash; Control.Parent and OwnerForm must be non-null.
		Point loc = Control.PointToClient(Control.Parent.PointToScreen(OwnerForm.Location));

		try
		{
			SplashScreenManager.ShowForm(OwnerForm, typeof(WaitForm1), false, false, SplashFormStartPosition.Default, loc);
			method();

		}
		finally
		{
			SplashScreenManager.CloseForm();
		}
	}



}
