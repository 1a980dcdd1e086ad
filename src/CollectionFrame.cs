/// <summary>
/// Save keys for collected photo pieces. ActionUICollectionGet reads and CollectionGet writes the
/// same key, so both must build it from these.
/// </summary>
public static class CollectionFrame
{
	/// <summary>
	/// Easy Save "file?tag=name" key: {0} photo tag, {1} piece number, {2} isGetTag.
	/// </summary>
	public const string photoSaveTag = "Collection?tag={0}_{1}_{2}";
	public const string isGetTag = "isGet";
}
