/*
 * Picks the shortest trailing part of a slash-separated path that no path in its context list
 * shares. Context entries are toggled by reference, and a list passed to the constructor is held,
 * not copied, so several paths can share it.
 */
using System.Collections.Generic;
using System.Linq;

namespace Objects {
    public class ProminentPath {
        private readonly string path;
        private readonly List<ProminentPath> context;

        public ProminentPath(string path) {
            this.path = path;
            this.context = new List<ProminentPath>();
        }
        
        public ProminentPath(string path, List<ProminentPath> context) {
            this.path = path;
            this.context = context;
        }

        /// <summary>
        /// Adds the source if absent, removes it if present, and ignores the path itself.
        /// </summary>
        public void UpdateContext(ProminentPath source) {
            if (ReferenceEquals(this, source)) return;
            
            if (context.Contains(source)) {
                context.Remove(source);
            } else {
                context.Add(source);
            }
        }

        public string Name() {
            return Significance(1).Split(".")[0];
        }

        public string Extension() {
            string[] tokens = path.Split(".");
            // Returns the text after the last dot, even if that dot is inside a folder name;
            // without a dot, it returns the whole path.
            return tokens[^1];
        }

        public string Prominence() {
            // Tries one trailing segment, then two, and so on: for a/b/c.txt against x/b/c.txt,
            // both c.txt and b/c.txt clash, so the full path is returned.
            for (int i = 1; i < Significance(); i++) {
                string display = Significance(i);
                
                if (!context.Any(source => source.Significance(i) == display)) {
                    return display;
                }
            }
            
            return Significance(Significance());
        }

        private int Significance() {
            return path.Split("/").Length;
        }

        private string Significance(int length) {
            string display = "";
            string[] tokens = path.Split("/");
            for (int i = 0; i < tokens.Length && i < length; i++) {
                display = tokens[^(i + 1)] + '/' + display;
            }
            return display.TrimEnd('/');
        }
    }
}
