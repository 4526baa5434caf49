// Stand-in for LitJson: not the real library. Only the members the game calls; parsing and writing hand on to Newtonsoft.Json.
namespace LitJson
{
}
