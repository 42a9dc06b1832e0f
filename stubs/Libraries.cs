// Stand in for the outside libraries that AnimalDialogueManager, LocationServiceListner and Lose
// import (the P31 REST client and SampleClassLibrary). None of their members is called, so their
// namespaces are empty but for the RestClient class that is named.
namespace P31.Rest
{
}

namespace P31.Rest.Model
{
}

namespace P31.Rest.Implementation
{
	public class RestClient
	{
	}
}

namespace SampleClassLibrary
{
}
