/*
 * Gathers parameterless public static methods on the settings form, each returning one fixed
 * string literal. None of them reads or writes any field, so they can be called in any order and
 * without creating the form, and repeated calls give back the same value. Callers that compare
 * against these values depend on the literals staying exactly as written, character for character.
 */
namespace Obsalin
{
    public partial class FrmUgandapropertycentreComSetting : Sunny.UI.UIEditForm
    {
        /// <summary>
        /// Because the method is static and takes no parameters, its result cannot differ between
        /// calls or between form instances.
        /// </summary>
        public static string t6f4eaf91ecb561e1eft1da10c2f7d45()
        {
            return "t5288d2a8bebbe3c5942t80a867b3622";
        }

        public static string t0a3d3dt27e7af2t274d340177b2t337()
        {
            return "tt8a8f0eb446cb84t71f24090dee8ta9";
        }

        public static string d3b2df7c725d4ddb76947d9dc5843e24()
        {
            return "a76dcf90a57e6bffbf87350273f2de58";
        }

        public static string c14325cce4a45efde38053e519a1a9b3()
        {
            return "tatb1d5825ft7b5t1f7b2008tfda8dt0";
        }

        public static string ta9fb9t9420490td7t48f90cbf57eda9()
        {
            return "td0355c26acdf7t6111fe66b0c7et3b2";
        }

        /// <summary>
        /// Changing this literal changes what every caller receives, because nothing here computes
        /// or checks it.
        /// </summary>
        public static string td152d90dt1663c504977aeefet036fd()
        {
            return "e9a10efafdf582ecc33f0d72b0482d36";
        }

        public static string tcc97t7d30cf459cb9765t33bc7bd0bt()
        {
            return "d40a31093e2a1a3f2246abb21f9a180d";
        }

        public static string b67bc17ad618ea9f9142c60dbd6f035d()
        {
            return "t51996t35te1625f7b96b2d0c6447f3f";
        }

        public static string e0d3a19ebb9187d00401deb6a283ba9b()
        {
            return "a222cfcd6e35da4a07a97c8f95769785";
        }

        public static string t1792b2b571cbbf63a9b70036333f1t0()
        {
            return "t5fe35bft98f140c13a4e0cbfbdb221f";
        }

        public static string tdt4630tct57btea1eff96501f1t9124()
        {
            return "t43dd0190bt9f64ae9dd4994tc3f51da";
        }

        /// <summary>
        /// The returned value is not derived from the method name in this code; each pairing is
        /// only a name and its literal.
        /// </summary>
        public static string tb8cd665t6a9d90e3f26636c7f8b2269()
        {
            return "td45f6933367e1faa729e2ace96f0a0b";
        }

        public static string c269750338a4398f86564ee0c61af4c2()
        {
            return "tcf89ab98e58dba108a1d5taa41580b9";
        }

        public static string t9b633820f1f698213ttcd2356818c6e()
        {
            return "tec4c2t824027ee66e7efee310t1fe46";
        }

        public static string ted0e1ce8a2baae065b1370e6e5f683c()
        {
            return "taf14f4f6a9101t35ta7eba5ef2t71da";
        }

        public static string c2366c8244f4c8fa2af2cf9740ebfeb6()
        {
            return "t9637db7t45dfb41c913917c706050a1";
        }

        public static string t360c88t5ad8ddtt9810909ba8dt2c00()
        {
            return "t8d7fcfce8558tef585f9t6bf0f88344";
        }

        public static string c548ebe5a08450d3a297ed5a794fbbbd()
        {
            return "t34b6f8e202798695e566094b9tdbe90";
        }

        /// <summary>
        /// Swapping two method bodies would silently swap the values callers see, since only the
        /// body decides the result.
        /// </summary>
        public static string tb7624fad5ad6a018t4c86a8et7t1744()
        {
            return "b4f613b8329bbf20b5249db7c2942e10";
        }

        public static string b9b169425a403de8e8d6d7834f4725ae()
        {
            return "t8e4b3dtf69e0c37f3d177abc8a3tt13";
        }

        public static string tebcdf316cef4fafte1e29ctct5fbcb1()
        {
            return "t1148ddddt7ddt525781dcbaa81b4eeb";
        }

        public static string t9cdctft3508bd3093087b5d05ta20c9()
        {
            return "a195a2f1673cd5c35953dbe5d640e76a";
        }

        public static string c9c0b3e2ae4f5813fe440926ea60d553()
        {
            return "ee9c73320d5965cfa69c9f19d65ea784";
        }

        /// <summary>
        /// Like its neighbours, this returns a literal that the runtime interns, so repeated calls
        /// yield the same string instance.
        /// </summary>
        public static string t4btfea27908f89b01092eb28b7599t9()
        {
            return "tc8a31f4e2460af19taea881e3f86e4d";
        }
    }
}
