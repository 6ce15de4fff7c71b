namespace MoneyMachine.betfair.api.@global
{
	using System.CodeDom.Compiler;
	using System.Web.Services;
	using System.Web.Services.Protocols;
	using System.Xml.Serialization;


	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	public delegate void getEventsCompletedEventHandler(object sender, getEventsCompletedEventArgs e);

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	public delegate void getPaymentCardCompletedEventHandler(object sender, getPaymentCardCompletedEventArgs e);

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	public delegate void getSubscriptionInfoCompletedEventHandler(object sender, getSubscriptionInfoCompletedEventArgs e);

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	public delegate void keepAliveCompletedEventHandler(object sender, keepAliveCompletedEventArgs e);

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	public delegate void loginCompletedEventHandler(object sender, loginCompletedEventArgs e);

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	public delegate void logoutCompletedEventHandler(object sender, logoutCompletedEventArgs e);

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	public delegate void modifyPasswordCompletedEventHandler(object sender, modifyPasswordCompletedEventArgs e);

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	public delegate void modifyProfileCompletedEventHandler(object sender, modifyProfileCompletedEventArgs e);

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	public delegate void retrieveLIMBMessageCompletedEventHandler(object sender, retrieveLIMBMessageCompletedEventArgs e);

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	public delegate void selfExcludeCompletedEventHandler(object sender, selfExcludeCompletedEventArgs e);

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	public delegate void setChatNameCompletedEventHandler(object sender, setChatNameCompletedEventArgs e);

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	public delegate void submitLIMBMessageCompletedEventHandler(object sender, submitLIMBMessageCompletedEventArgs e);

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	public delegate void transferFundsCompletedEventHandler(object sender, transferFundsCompletedEventArgs e);

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	public delegate void updatePaymentCardCompletedEventHandler(object sender, updatePaymentCardCompletedEventArgs e);

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	public delegate void viewProfileCompletedEventHandler(object sender, viewProfileCompletedEventArgs e);

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	public delegate void viewProfileV2CompletedEventHandler(object sender, viewProfileV2CompletedEventArgs e);

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	public delegate void viewReferAndEarnCompletedEventHandler(object sender, viewReferAndEarnCompletedEventArgs e);

	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	public delegate void withdrawToPaymentCardCompletedEventHandler(object sender, withdrawToPaymentCardCompletedEventArgs e);
}
