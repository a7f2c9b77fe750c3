// Stand-in for the SimpleJSON library (outside code that can't be had here): AboutUsHandler only names its namespace.
namespace SimpleJSON { }
