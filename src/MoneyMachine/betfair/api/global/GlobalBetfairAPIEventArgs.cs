namespace MoneyMachine.betfair.api.@global
{
	using System;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	public partial class getEventsCompletedEventArgs : AsyncCompletedEventArgs
	{
		internal getEventsCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
		}
	}

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	public partial class getPaymentCardCompletedEventArgs : AsyncCompletedEventArgs
	{
		internal getPaymentCardCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
		}
	}

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	public partial class getSubscriptionInfoCompletedEventArgs : AsyncCompletedEventArgs
	{
		internal getSubscriptionInfoCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
		}
	}

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	public partial class keepAliveCompletedEventArgs : AsyncCompletedEventArgs
	{
		internal keepAliveCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
		}
	}

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	public partial class loginCompletedEventArgs : AsyncCompletedEventArgs
	{
		internal loginCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
		}
	}

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	public partial class logoutCompletedEventArgs : AsyncCompletedEventArgs
	{
		internal logoutCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
		}
	}

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	public partial class modifyPasswordCompletedEventArgs : AsyncCompletedEventArgs
	{
		internal modifyPasswordCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
		}
	}

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	public partial class modifyProfileCompletedEventArgs : AsyncCompletedEventArgs
	{
		internal modifyProfileCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
		}
	}

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	public partial class retrieveLIMBMessageCompletedEventArgs : AsyncCompletedEventArgs
	{
		internal retrieveLIMBMessageCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
		}
	}

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	public partial class selfExcludeCompletedEventArgs : AsyncCompletedEventArgs
	{
		internal selfExcludeCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
		}
	}

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	public partial class setChatNameCompletedEventArgs : AsyncCompletedEventArgs
	{
		internal setChatNameCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
		}
	}

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	public partial class submitLIMBMessageCompletedEventArgs : AsyncCompletedEventArgs
	{
		internal submitLIMBMessageCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
		}
	}

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	public partial class transferFundsCompletedEventArgs : AsyncCompletedEventArgs
	{
		internal transferFundsCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
		}
	}

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	public partial class updatePaymentCardCompletedEventArgs : AsyncCompletedEventArgs
	{
		internal updatePaymentCardCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
		}
	}

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	public partial class viewProfileCompletedEventArgs : AsyncCompletedEventArgs
	{
		internal viewProfileCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
		}
	}

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	public partial class viewProfileV2CompletedEventArgs : AsyncCompletedEventArgs
	{
		internal viewProfileV2CompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
		}
	}

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	public partial class viewReferAndEarnCompletedEventArgs : AsyncCompletedEventArgs
	{
		internal viewReferAndEarnCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
		}
	}

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	public partial class withdrawToPaymentCardCompletedEventArgs : AsyncCompletedEventArgs
	{
		internal withdrawToPaymentCardCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
		}
	}
}
