/*
 * Callbacks for turning battle mode on or off and for starting damage effects on self or on a
 * target.
 */
using dradeVik;

namespace observer
{
	public interface IBattleEffectObserver
	{
		void changeBattleMode( bool battle );
		void startDamageMeEffect( int attackGroupId, int attackCharaId );
		void startDamageTgtEffect();
	}
}
