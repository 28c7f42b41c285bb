/*
 * Keeps per-texture download bookkeeping (request and error flags, retry time and count, download
 * ids, hi-res state), which callers read and set through plain accessors, plus a primary and a
 * secondary file-name pattern. The getTextureFileName_ methods expand one pattern for an index and
 * may splice a refine or hi-res marker into the name near its last underscore. The
 * isTextureFileName_ checks report whether a pattern was set, and
 * moveTextureFileNameSecondary2Primary swaps the two patterns.
 */
using System;
using System.Collections.Generic;

namespace belmelin {
  public class TexturePattern {
      public enum HiResoState {
          UNKNOWN = -1,
          NORMAL_ONLY = 0,
          HIRESO_ENABLE = 1
      }

      public wrap.String m_name;
      public int m_id;

      public System.Collections.Generic.Dictionary<int,int> m_textures = new System.Collections.Generic.Dictionary<int,int>();

      private TextureFileNamePattern m_primaryPattern = new TextureFileNamePattern();
      private TextureFileNamePattern m_secondaryPattern = new TextureFileNamePattern();

      private bool m_dlRequesting = false;
      private bool m_dlError = false;
      private long m_retryTime = 0;
      private int m_retryCnt = 0;
      private int m_dlId = 0;
      /// <summary>
      /// Starts at -1, unlike the other download ids, which start at 0.
      /// </summary>
      private int m_dlNextId = -1;
      private int m_dlReqId = 0;
      /// <summary>
      /// Starts as UNKNOWN; only setHiResoState changes it.
      /// </summary>
      private TexturePattern.HiResoState m_hiResoState = TexturePattern.HiResoState.UNKNOWN;
      private bool m_hiResoTexture = false;

    public TexturePattern() {
    }

    public wrap.String getName() {
        return this.m_name;
    }

    public bool isDlRequesting() {
        return this.m_dlRequesting;
    }

    public void setDlRequesting(bool dlRequesting) {
        this.m_dlRequesting = dlRequesting;
    }

    public bool isDlError() {
        return this.m_dlError;
    }

    public void setDlError(bool dlError) {
        this.m_dlError = dlError;
    }

    public long getRetryTime() {
        return this.m_retryTime;
    }

    public void setRetryTime(long t) {
        this.m_retryTime = t;
    }

    public int getRetryCnt() {
        return this.m_retryCnt;
    }

    /// <summary>
    /// Stops at 32767; further calls leave the count unchanged.
    /// </summary>
    public void incRetryCnt() {
        if (this.m_retryCnt < 32767) {
            this.m_retryCnt++;
        }
    }

    public int getDlId()
    {
        return this.m_dlId;
    }

    public void setDlId(int id) {
        this.m_dlId = id;
    }

    public int getDlNextId() {
        return this.m_dlNextId;
    }

    public void setDlNextId(int id) {
        this.m_dlNextId = id;
    }

    public int getDlReqId() {
        return this.m_dlReqId;
    }

    public void setDlReqId(int reqId) {
        this.m_dlReqId = reqId;
    }

    public TexturePattern.HiResoState getHiResoState() {
        return this.m_hiResoState;
    }

    public void setHiResoState(TexturePattern.HiResoState state) {
        this.m_hiResoState = state;
    }

    public bool isHiResoTexture() {
        return this.m_hiResoTexture;
    }

    public void setHiResoTexture(bool hiResoTexture) {
        this.m_hiResoTexture = hiResoTexture;
    }

    /// <summary>
    /// Same as the three-argument form with isRefineItem false, so only the hi-res marker can be
    /// added.
    /// </summary>
    public wrap.String getTextureFileName_Primary(int index, bool useHiReso) {
        return this.getTextureFileName_Primary(index, useHiReso, false);
    }

    public wrap.String getTextureFileName_Primary(int index, bool useHiReso, bool isRefineItem) {
        // A negative index yields null without expanding the pattern, so callers must check for
        // null.
        if (0 > index) {
            return null;
        }

        wrap.String line = this.m_primaryPattern.MakeFileName(index);
        // The refine branch wins over the hi-res branch: with isRefineItem true, useHiReso only
        // picks between the two refine markers, and a name already containing _re is returned
        // unchanged with no _hi added.
        if (isRefineItem) {
            int n = line.lastIndexOf("_re");
            if (n == -1) {
                n = line.lastIndexOf('_');
                if (n >= 0) {
                    // Keeps the text up to three characters before the last underscore, adds the
                    // marker, then appends the tail from the underscore on; a name with no
                    // underscore is returned as expanded.
                    wrap.String a = line.substring(0, n - 3);
                    if (useHiReso) {
                        a += "_re_hi";
                    } else {
                        a += "_re";
                    }
                    a += line.substring(n);
                    line = a;
                }
            }
        }else if (useHiReso) {
            // Inserts _hi just before the last underscore unless the name already has _hi, so
            // tex001_a becomes tex001_hi_a; a name with no underscore is not changed.
            int n2 = line.lastIndexOf("_hi");
                if (n2 == -1) {
                    n2 = line.lastIndexOf('_');
                    if (n2 >= 0) {
                        wrap.String a2 = line.substring(0, n2);
                        a2 += "_hi";
                        a2 += line.substring(n2);
                        line = a2;
                    }
                }
        }

        return line;
    }

    /// <summary>
    /// Mirrors the primary form on the secondary pattern; the secondary has no two-argument
    /// overload.
    /// </summary>
    public wrap.String getTextureFileName_Secondary(int index, bool useHiReso, bool isRefineItem) {
        if (0 > index) {
            return null;
        }

        wrap.String line = this.m_secondaryPattern.MakeFileName(index);
        if (isRefineItem) {
            int n = line.lastIndexOf("_re");
            if (n == -1) {
                n = line.lastIndexOf('_');
                if (n >= 0) {
                    wrap.String a = line.substring(0, n - 3);
                    if (useHiReso) {
                        a += "_re_hi";
                    } else {
                        a += "_re";
                    }
                    a += line.substring(n);
                    line = a;
                }
            }
        }else  if (useHiReso) {
            int n2 = line.lastIndexOf("_hi");
            if (n2 == -1) {
                n2 = line.lastIndexOf('_');
                if (n2 >= 0) {
                    wrap.String a2 = line.substring(0, n2);
                    a2 += "_hi";
                    a2 += line.substring(n2);
                    line = a2;
                }
            }
        }

        return line;
    }

    /// <summary>
    /// True once a non-empty pattern has been set; a fresh instance holds an empty pattern and
    /// reports false.
    /// </summary>
    public bool isTextureFileName_Primary() {
        return !this.m_primaryPattern.IsEmpty();
    }

    public bool isTextureFileName_Secondary() {
        return !this.m_secondaryPattern.IsEmpty();
    }

    /// <summary>
    /// Overwrites the text of the existing pattern object rather than replacing the object, and
    /// always returns true.
    /// </summary>
    public bool setTextureFileNamePattern_Primary(wrap.String name) {
        this.m_primaryPattern.SetPattern(name);
        return true;
    }

    public bool setTextureFileNamePattern_Secondary(wrap.String name) {
        this.m_secondaryPattern.SetPattern(name);
        return true;
    }

    /// <summary>
    /// Swaps the two pattern objects, so the old primary becomes the secondary instead of being
    /// dropped; always returns true.
    /// </summary>
    public bool moveTextureFileNameSecondary2Primary() {
        TextureFileNamePattern t = this.m_primaryPattern;
        this.m_primaryPattern = this.m_secondaryPattern;
        this.m_secondaryPattern = t;
        return true;
    }
  }
}
