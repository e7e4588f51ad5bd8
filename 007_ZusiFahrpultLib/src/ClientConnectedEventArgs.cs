namespace ZusiFahrpultLib;

/// <summary>
/// Handlers get the sender and the connection details in the event arguments.
/// </summary>
public delegate void ClientConnectedEventHandler(object sender, ClientConnectedEventArgs e);
