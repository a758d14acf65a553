// Stand-in server, not the real services: one process on loopback that answers for the
// knowledge base and the medical card service (as an HTTPS proxy, see Proxy.cs), keeping all
// state in memory, and for MongoDB (see Mongo.cs).
// Usage: Server <state folder>. It writes <state>/ca.pem (the authority its host certificates are
// signed with) and then <state>/ready holding "<proxy port> <MongoDB port>".
using StubServer;

string state = args.Length > 0 ? args[0] : ".";
var routes = new Dictionary<string, Func<Newtonsoft.Json.Linq.JToken, Reply>>();
new MedCard().AddRoutes(routes);
new Knowledge().AddRoutes(routes);
var proxy = new Proxy(routes);
File.WriteAllText(Path.Combine(state, "ca.pem"), proxy.CaPem);
int proxyPort = proxy.Start();
int mongoPort = new Mongo().Start();
File.WriteAllText(Path.Combine(state, "ready.tmp"), $"{proxyPort} {mongoPort}\n");
File.Move(Path.Combine(state, "ready.tmp"), Path.Combine(state, "ready"));
Console.WriteLine($"stand-in server: proxy on 127.0.0.1:{proxyPort}, MongoDB on 127.0.0.1:{mongoPort}");
await Task.Delay(Timeout.Infinite);
