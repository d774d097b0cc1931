// Stand-in for the server that the file transfer service and the launcher talk to (the real one
// is not part of this project): the configuration, session, object, record locking and audit web
// services under /GIWebServiceInstaller/, and the data web service at each study's
// strDataWebServiceURL. Start it with --urls http://127.0.0.1:<port> --data <folder>; the folder
// holds Configurations.xml and everything the services store.
using System.Xml;
using GIWebServices;
using SoapCore;

WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
Store store = new Store(builder.Configuration["data"] ?? ".");
builder.Services.AddSoapCore();
builder.Services.AddSingleton(store);
builder.Services.AddSingleton<GIConfigurationWebService>();
builder.Services.AddSingleton<GISessionWebService>();
builder.Services.AddSingleton<GIObjectWebService>();
builder.Services.AddSingleton<GIRecordLockingWebService>();
builder.Services.AddSingleton<GIAuditWebService>();
builder.Services.AddSingleton<GIDataWebService>();

WebApplication app = builder.Build();
IApplicationBuilder soap = app;
soap.UseSoapEndpoint<GIConfigurationWebService>(Options("/GIWebServiceInstaller/GIConfigurationWebService.asmx"));
soap.UseSoapEndpoint<GISessionWebService>(Options("/GIWebServiceInstaller/GISessionWebService.asmx"));
soap.UseSoapEndpoint<GIObjectWebService>(Options("/GIWebServiceInstaller/GIObjectWebService.asmx"));
soap.UseSoapEndpoint<GIRecordLockingWebService>(Options("/GIWebServiceInstaller/GIRecordLockingWebService.asmx"));
soap.UseSoapEndpoint<GIAuditWebService>(Options("/GIWebServiceInstaller/GIAuditWebService.asmx"));
foreach (string strPath in store.Configurations().DocumentElement.ChildNodes.OfType<XmlElement>()
	.Select(study => new Uri(study.GetAttribute("strDataWebServiceURL")).AbsolutePath.TrimEnd('/')).Distinct())
{
	soap.UseSoapEndpoint<GIDataWebService>(Options(strPath + "/GIDataWebService.asmx"));
}
app.Run();

static Action<SoapCoreOptions> Options(string strPath)
{
	return options =>
	{
		options.Path = strPath;
		options.SoapSerializer = SoapSerializer.XmlSerializer;
	};
}
