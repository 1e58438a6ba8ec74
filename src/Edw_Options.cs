/*
 * Gives managed callers access to two native option singletons, EModelOptions and EOptionsMgr,
 * whose pointers the constructor fetches once. VideoMode converts between the engine's
 * rendering-mode enum and the public eVideoMode in both directions, and its setter also maintains
 * a per-document NDC flag. The typed getters and setters pass an option name straight to
 * EOptionsMgr, and SaveToRegistry and LoadFromRegistry ask it to write or read all options.
 */
using System;
using EModelViewOwn;

using StlInternals;


using IEdw;
using WTL;

/******************************************************/
/*                                                    */
/*                       C++/CLI                      */
/*                                                    */
/******************************************************/


///////////////////////////////////////////////////////
//                      P R I V A T E                //
///////////////////////////////////////////////////////

#pragma warning disable CA1711
    // Disable Warning CA1711 : Microsoft.Naming : Identifiers should not have incorrect suffix
#pragma warning restore CA1711

#pragma warning disable CA1707

#pragma warning disable CA1720
    // Disable Warning CA1720 : Microsoft.Naming : Type name contains 
    // identifier 'Int32'.

#pragma warning disable CA1720
    // Disable Warning CA1720 : Microsoft.Naming : Type name contains 
    // identifier 'Double'.

#pragma warning restore CA1720
#pragma warning restore CA1720

#pragma warning disable CA1032
    // Disable Warning CA1032 : Microsoft.Design : Add exceptions to Options's public
    // constructors.

    /// <summary>
    /// Options
    /// </summary>
    internal class Edw_Options : IEdw_Options
    {
        /// <summary>
        /// Cached in the constructor. The VideoMode setter writes through this field, while the
        /// getter calls EModelOptions.GetInstance again instead of reading it.
        /// </summary>
        private unsafe EModelOptions* options = null;
        private unsafe EOptionsMgr* OptionsMgr = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public unsafe Edw_Options()
        {
            // Both pointers are fetched once here and never released by this class.
            options = EModelOptions.GetInstance();
            OptionsMgr = EOptionsMgr.GetInstance();

            GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Sets or returns the rendering mode
        /// </summary>
        public virtual unsafe eVideoMode VideoMode
        {
            get 
            {
                // Maps engine modes to the public enum: GL_NDC gives MULTITHREADEDOPENGLSTDSEMC,
                // VIDEO_GL gives MULTITHREADEDGDI, GL_MTHREADED gives MULTITHREADEDOPENGL, WEBGL
                // gives WEBGL, and any other mode, including DEFAULT, gives SOFTWARERENDERER. All
                // five values round-trip: setting SOFTWARERENDERER stores DEFAULT, which the
                // default branch reads back as SOFTWARERENDERER.
                switch (EModelOptions.GetInstance()->GetGFXRenderingMode())
                {
                case EModelOptions.eGFXRenderingMode.GFXRENDERING_VIDEO_GL_NDC:
                    // Each branch returns directly, so each one repeats the keep-alive before its
                    // return.
                    GC.KeepAlive(this);
                    return eVideoMode.MULTITHREADEDOPENGLSTDSEMC;
                case EModelOptions.eGFXRenderingMode.GFXRENDERING_VIDEO_GL:
                    GC.KeepAlive(this);
                    return eVideoMode.MULTITHREADEDGDI;
                case EModelOptions.eGFXRenderingMode.GFXRENDERING_VIDEO_GL_MTHREADED:
                    GC.KeepAlive(this);
                    return eVideoMode.MULTITHREADEDOPENGL;
                case EModelOptions.eGFXRenderingMode.GFXRENDERING_WEBGL:
                    GC.KeepAlive(this);
                    return eVideoMode.WEBGL;
                default:
                    GC.KeepAlive(this);
                    return eVideoMode.SOFTWARERENDERER;
                }
            }
            
            set 
            {
                EOptions* optionsOfDocument = EOptions.GetInstance();
                // The per-document NDC flag is cleared first for every value. Only the
                // MULTITHREADEDOPENGLSTDSEMC case sets it again, so switching to any other mode
                // leaves it false.
                optionsOfDocument->GetDocumentOptions()->SetNdcRendering(false);


                switch (value)
                {
                case eVideoMode.SOFTWARERENDERER:
                // default shares this branch, so an eVideoMode value outside the named members,
                // such as a cast integer, stores GFXRENDERING_DEFAULT.
                default:
                    {
                        options->SetGFXRenderingMode(EModelOptions.eGFXRenderingMode.GFXRENDERING_DEFAULT);
                        break;
                    }
                case eVideoMode.MULTITHREADEDGDI:
                    {
                        options->SetGFXRenderingMode(EModelOptions.eGFXRenderingMode.GFXRENDERING_VIDEO_GL);
                        break;
                    }
                case eVideoMode.MULTITHREADEDOPENGL:
                    {
                        options->SetGFXRenderingMode(EModelOptions.eGFXRenderingMode.GFXRENDERING_VIDEO_GL_MTHREADED);
                        break;
                    }
                case eVideoMode.MULTITHREADEDOPENGLSTDSEMC:
                    {
                        // This global mode goes together with the document flag set on the next
                        // line; the getter reports MULTITHREADEDOPENGLSTDSEMC only from the global
                        // mode.
                        options->SetGFXRenderingMode(EModelOptions.eGFXRenderingMode.GFXRENDERING_VIDEO_GL_NDC);
                        // Set a per file value as well
                        EOptions.GetInstance()->GetDocumentOptions()->SetNdcRendering(true);
                        break;
                    }
                case eVideoMode.WEBGL:
                    {
                        options->SetGFXRenderingMode(EModelOptions.eGFXRenderingMode.GFXRENDERING_WEBGL);
                        break;
                    }
                }

                GC.KeepAlive(this);
            }
        }

        public virtual unsafe void SaveToRegistry()
        {
            // Persists the options manager's current values; VideoMode and the watermark setting
            // are written to EModelOptions, not to this manager.
            this.OptionsMgr->WriteToRegistry();

            GC.KeepAlive(this);
        }

        public virtual unsafe void LoadFromRegistry()
        {
            // Reads the stored values back into the options manager.
            this.OptionsMgr->ReadFromRegistry();

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Each option is read from the options store by name; a name that the store does not know
        /// throws.
        /// </summary>
        public virtual unsafe string GetOptionStr(string o)
        {
            string result = OptionsMgr->GetString(o);
            GC.KeepAlive(this);
            return result;
        }

        public virtual unsafe int GetOptionInt(string iOption)
        {
            int result = OptionsMgr->GetInt(iOption);
            GC.KeepAlive(this);
            return result;
        }

        public virtual unsafe float GetOptionFloat(string o)
        {
            float result = OptionsMgr->GetFloat(o);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// The GetDefault methods ask for the option's default value through the GetDefault calls
        /// instead of its current value; the name is passed unchanged.
        /// </summary>
        public virtual unsafe string GetDefaultOptionStr(string o)
        {
            string result = OptionsMgr->GetDefaultString(o);
            GC.KeepAlive(this);
            return result;
        }

        public virtual unsafe int GetDefaultOptionInt(string iOption)
        {
            int result = OptionsMgr->GetDefaultInt(iOption);
            GC.KeepAlive(this);
            return result;
        }

        public virtual unsafe float GetDefaultOptionFloat(string o)
        {
            float result = OptionsMgr->GetDefaultFloat(o);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// The overload is chosen by the static type of value: SetOption("name", 1) picks the int
        /// version and SetOption("name", 1f) the float one.
        /// </summary>
        public virtual unsafe void SetOption(string o, float value)
        {
            OptionsMgr->Set(o, value);
            GC.KeepAlive(this);
        }

        public virtual unsafe void SetOption(string o, int value)
        {
            OptionsMgr->Set(o, value);
            GC.KeepAlive(this);
        }

        public virtual unsafe void SetOption(string o, string value)
        {
            OptionsMgr->Set(o, value);
            GC.KeepAlive(this);
        }

        public unsafe virtual void SetAlwaysShowWarningWatermark(int show)
        {
            // show is passed to EModelOptions unchanged, as an int.
            options->SetAlwaysShowWarningWatermark(show);
            GC.KeepAlive(this);
        }

    }
