using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

var builder = WebApplication.CreateBuilder(args);
// The grid's columns name their fields as the C# classes spell them (OrderID, CustomerID, ...).
builder.Services.AddControllersWithViews().AddJsonOptions(options => options.JsonSerializerOptions.PropertyNamingPolicy = null);

var app = builder.Build();
app.MapControllerRoute("default", "{controller=Grid}/{action=GridFeatures}/{id?}");
app.Run();
