/*
 * Contract for the opening sequence shown per character. It records which character ids have
 * already played their opening and keeps that list with load and save calls. It drives playback
 * through initialize, play, per-frame proceed and draw, and lets the user or code skip the
 * opening, by whole or by step. It also reports resource download, fade and movie state, and can
 * register a receive-message handler.
 */
using drawLib;
using util;
using wrap;

namespace misaRex
{
	public interface IOpenning
	{
		bool isOpeningPlayedCharacter( int characterId );
		void initialize();
		void cleanup();
		void proceed();
		void draw( Graphics g );
		void setName( String name );
		void play();
		bool isPlaying();
		bool isPlayed();
		bool isOpeningEnable( int characterId );
		void loadCharacterIds();
		void saveCharacterIds();
		void setOpeningPlayedCharacter( int characterId );
		bool isResourceDownloading();
		bool isDownloadFinish();
		bool isSkip();
		void doEndProc();
		bool isUserSkipEnable();
		void registerRecvMessage( RecvMessage rm );
		void skipOpening( bool stepSkip );
		void checkUserSkipOpening_Soft1OrSelect( MultiKeyInput key );
		bool isSkipOpening();
		bool isFadeEnd();
		bool isFadeOuting();
		void rotateSetting();
		void startResourceGet();
		float GetMovieSecLeft();
		bool isEnableMovie();
	}
}
