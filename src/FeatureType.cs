/// <summary>
/// Names three kinds of land feature, valued zero, one and two.
/// </summary>
[System.Serializable]
public enum FeatureType
{
	Mountains,
	Hills,
	Plateaus,
}
