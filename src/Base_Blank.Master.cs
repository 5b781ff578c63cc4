public partial class Base_Blank : CMasterPage
{
}
