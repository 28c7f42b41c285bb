namespace collision
{
	/// <summary>
	/// 球 (CollisionObserver.onHit で衝突相手の型として名前だけ参照される; メンバの呼び出しは無い)
	/// </summary>
	public class Sphere
	{
	}
}
