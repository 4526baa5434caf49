// BulletTargetCountType
public enum BulletTargetCountType {
    /// <summary>
    /// Single is 0, so default(BulletTargetCountType) yields Single.
    /// </summary>
    Single,
    Multiple
}
