/// <summary>
/// Which set of banner images GetLink stores and MoreGamesBanner shows.
/// </summary>
public enum ResolutionType {
	Portrait,
	LandScape
}
